/*
 * Turns a device's broadcast reply into a record of its network settings, held as strings. The
 * default constructor leaves every field as an empty string. The string constructor accepts only
 * text wrapped as ^...$ and upper-cases all of it, keys and values alike. It then reads
 * comma-separated KEY:VALUE pairs into the matching properties. Keys it does not know are ignored,
 * and if a key appears twice the later value wins.
 */
using System;


namespace DrataVel.Reader.Api.Entity
{
    //解析在不同设备上的返回指令
    public class GMulticast
    {
        /// <summary>
        /// Each backing field starts as an empty string, so a property that the reply never
        /// mentions reads as "" rather than null.
        /// </summary>
        private string _MAC = "";
        private string _IP = "";
        private string _ServerPort = "";
        private string _RemoteIP = "";
        private string _RemotePort = "";
        private string _WorkingMode = "";
        private string _ConnectMode = "";
        private string _DeviceType = "";
        private string _DHCP = "";
        private string _Mask = "";
        private string _Gateway = "";


        public GMulticast()
        { 
        }
        public string MAC
        {
            set { _MAC = value; }
            get { return _MAC; }
        }
        public String IP
        {
            set { _IP = value; }
            get { return _IP; }
        }
        public String ServerPort
        {
            set { _ServerPort = value; }
            get { return _ServerPort; }
        }
        public String RemoteIP
        {
            set { _RemoteIP = value; }
            get { return _RemoteIP; }
        }
        public String RemotePort
        {
            set { _RemotePort = value; }
            get { return _RemotePort; }
        }
        public String WorkingMode
        {
            set { _WorkingMode = value; }
            get { return _WorkingMode; }
        }
        public String ConnectMode
        {
            set { _ConnectMode = value; }
            get { return _ConnectMode; }
        }
        public String DeviceType
        {
            set { _DeviceType = value; }
            get { return _DeviceType; }
        }
        public String DHCP
        {
            set { _DHCP = value; }
            get { return _DHCP; }
        }
        public String Mask
        {
            set { _Mask = value; }
            get { return _Mask; }
        }
        public String Gateway
        {
            set { _Gateway = value; }
            get { return _Gateway; }
        }

        /// <summary>
        /// A null param throws at StartsWith. Text not wrapped in ^ and $ leaves every field empty.
        /// </summary>
        public GMulticast(string param)
        {
            //应该从广播数据中解析出设备的对象
            if (param.StartsWith("^") && param.EndsWith("$"))
            {
                // TrimStart and TrimEnd strip every leading ^ and every trailing $, not just one
                // of each. Upper-casing here means keys match the upper-case case labels whatever
                // their case in the reply, and stored values come out upper-case too.
                param = param.TrimStart('^').TrimEnd('$').ToUpper();
                foreach (var p in param.Split(','))
                {
                    string[] arraystr = p.Trim().Split(':');
                    // A pair is skipped unless it splits into exactly two parts. A pair with no
                    // colon is dropped, and so is a value that itself contains ':', such as a MAC
                    // written with colons.
                    if (arraystr.Length == 2)
                    {
                        switch (arraystr[0])
                        {
                            case "RFID_READER_INFORMATION":
                                {
                                    DeviceType = arraystr[1];
                                    break;
                                }
                            case "IP":
                                {
                                    IP = arraystr[1];
                                    break;
                                }
                            case "MASK":
                                {
                                    Mask = arraystr[1];
                                    break;
                                }
                            case "GATEWAY":
                                {
                                    Gateway = arraystr[1];
                                    break;
                                }
                            case "MAC":
                                {
                                    // A hyphenated MAC is stored with colons, e.g.
                                    // "00-1a-2b-3c-4d-5e" becomes "00:1A:2B:3C:4D:5E" after the
                                    // earlier upper-casing.
                                    MAC = arraystr[1].Replace("-", ":");
                                    break;
                                }
                            case "PORT":
                                {
                                    ServerPort = arraystr[1];
                                    break;
                                }
                            case "HOST_SERVER_IP":
                                {
                                    RemoteIP = arraystr[1];
                                    break;
                                }
                            case "HOST_SERVER_PORT":
                                {
                                    RemotePort = arraystr[1];
                                    break;
                                }
                            case "MODE":
                                {
                                    WorkingMode = arraystr[1];
                                    break;
                                }
                            case "NET_STATE":
                                {
                                    ConnectMode = arraystr[1];
                                    break;
                                }
                            case "DHCP_SW":
                                {
                                    DHCP = arraystr[1];
                                    break;
                                }
                            default:
                                break;
                        }

                    }
                }
            }
        }


        public override string ToString()
        {
            // The MAC and IP are joined with their labels and no separator between the two parts.
            return "MAC: " + _MAC + "IP：" + _IP;
        }
    }
}
