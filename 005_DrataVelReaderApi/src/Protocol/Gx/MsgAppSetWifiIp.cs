using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置AP模式下的IP信息
    /// </summary>
    public class MsgAppSetWifiIp : Message
    {
        // 参数
        private byte autoIp;
        public byte AutoIp
        {
            get { return autoIp; }
            set { autoIp = value; }
        }
        private string iP = "0.0.0.0";
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        private string mask = "0.0.0.0";
        public string Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        private string gateway = "0.0.0.0";
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        private string dns1 = "0.0.0.0";
        public string Dns1
        {
            get { return dns1; }
            set { dns1 = value; }
        }
        private string dns2 = "0.0.0.0";
        public string Dns2
        {
            get { return dns2; }
            set { dns2 = value; }
        }
        /// <summary>
        /// 0xFFFFFFFF is the unset marker tested in pack. Leaving it omits tag 6, so that value
        /// itself can never be sent.
        /// </summary>
        private uint networkId = 0xFFFFFFFF;
        public uint NetworkId
        {
            get { return networkId; }
            set { networkId = value; }
        }
        public MsgAppSetWifiIp()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x35;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] send = new bool[Message.BUFFER_SIZE * 8];
            int l = 0;

            //是否自动获取IP
            Util.ConvertIntToBitArray(autoIp, 8).CopyTo(send, l);
            l += 8;

            // Example: AutoIp 1 with NetworkId 0 gives 1 + 5 × 5 + 5 = 31 bytes. AutoIp 0 with
            // NetworkId unset gives just the 1 mode byte.
            if (0x01 == autoIp)
            {
                //IP
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(send, l);
                l += 8;
                // Each address string must be dotted decimal: byte.Parse throws on non-numeric
                // parts or values over 255. Assigning null to any address property makes Split
                // throw here.
                foreach (string ip in iP.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //掩码地址
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in mask.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //网络地址
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in gateway.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //域名服务器地址1
                Util.ConvertIntToBitArray(0x04, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in dns1.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //域名服务器地址2
                Util.ConvertIntToBitArray(0x05, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in dns2.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
            }
            // Checked outside the AutoIp branch, so the network ID can be sent whatever AutoIp
            // holds.
            if (0xFFFFFFFF != networkId)
            {
                //IP对应的网络ID
                Util.ConvertIntToBitArray(0x06, 8).CopyTo(send, l);
                l += 8;

                Util.ConvertIntToBitArray(networkId, 32).CopyTo(send, l);
                l += 32;
            }
            // Trims to the written bits, so the payload length follows AutoIp and whether
            // NetworkId was set.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "Parameter error.");

            // Only a one-byte reply is read. Codes 0 and 1 set RtMsg, while other codes set RtCode
            // alone.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (rtMsgLists.ContainsKey(RtCode))
                {
                    RtMsg = rtMsgLists[RtCode];
                }
            }
        }
    }
}
