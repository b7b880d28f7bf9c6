/*
 * Holds the device's Ethernet IPv6 settings as returned in a reply. The request carries no
 * parameters; the constructor sets only the message type. ackUnpack walks the payload with a
 * single bit cursor: an address-mode byte, a length-prefixed IP string, a fixed 32-bit mask, then
 * length-prefixed gateway, DNS1, DNS2 and link-local strings. Each string is read only if bytes
 * remain, so a shorter reply leaves the later fields at their previous values.
 */
using System;
using System.Text;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取设备以太网IPv6参数
    /// </summary>
    public class MsgAppGetEthernetIPv6:Message
    {
        private byte autoIp;
        /// <summary>
        /// IP获取方式。
        /// </summary>
        public byte AutoIp
        {
            get { return autoIp; }
            set { autoIp = value; }
        }
        private string iP;
        /// <summary>
        /// 静态IPv6。
        /// </summary>
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        private uint mask;
        /// <summary>
        /// 子网掩码。
        /// </summary>
        public uint Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        private string gateway;
        /// <summary>
        /// 网关。
        /// </summary>
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        private string dns1;
        /// <summary>
        /// 主DNS服务器。
        /// </summary>
        public string Dns1
        {
            get { return dns1; }
            set { dns1 = value; }
        }
        private string dns2;
        /// <summary>
        /// 备DNS服务器。
        /// </summary>
        public string Dns2
        {
            get { return dns2; }
            set { dns2 = value; }
        }
        private string iPLinkLocal;
        /// <summary>
        /// IP本地链接 
        /// </summary>
        public string IPLinkLocal
        {
            get { return iPLinkLocal; }
            set { iPLinkLocal = value; }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetEthernetIPv6()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 45;
                this.m = 0;
            }
            catch
            {
                 
            }
        }
        /// <summary>
        ///  unpack params
        /// </summary>
        public override void ackUnpack()
        {
            if ((this.cData != null) && (this.cData.Length != 0))
            {
                int start = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(this.cData);
                autoIp = (byte)Util.CalculateVal(ref ba, ref start, 8);
                // Each string field has a 16-bit length followed by that many ASCII bytes.
                // Example: an IP of "fe80::1" arrives as length 7 and then 7 bytes, so the field
                // uses 9 bytes.
                if ((start / 8) < this.cData.Length)
                {
                    ushort iPLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    if (iPLen > 0)
                    {
                        byte[] btIP = new byte[iPLen];
                        Array.Copy(this.cData, start / 8, btIP, 0, iPLen);
                        iP = Encoding.ASCII.GetString(btIP);
                        // Array.Copy does not move the bit cursor, so start is advanced by hand.
                        // Without this step, every later field would be read from inside the
                        // string.
                        start += 8 * iPLen;
                    }
                }
                // The mask has no length prefix and no remaining-bytes check. It always takes the
                // next 4 bytes after the IP field.
                this.mask = (uint)Util.CalculateVal(ref ba, ref start, 32);
                // From here on, each optional string follows the same pattern: check that bytes
                // remain, read the length, copy and decode, then advance start.
                if ((start / 8) < this.cData.Length)
                {
                    ushort gatewayLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    if (gatewayLen > 0)
                    {
                        byte[] btGateway = new byte[gatewayLen];
                        Array.Copy(this.cData, start / 8, btGateway, 0, gatewayLen);
                        gateway = Encoding.ASCII.GetString(btGateway);
                        start += 8 * gatewayLen;
                    }
                }
                if ((start / 8) < this.cData.Length)
                {
                    ushort dns1Len = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    if (dns1Len > 0)
                    {
                        byte[] btDns1 = new byte[dns1Len];
                        Array.Copy(this.cData, start / 8, btDns1, 0, dns1Len);
                        dns1 = Encoding.ASCII.GetString(btDns1);
                        start += 8 * dns1Len;
                    }
                }
                if ((start / 8) < this.cData.Length)
                {
                    ushort dns2Len = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    if (dns2Len > 0)
                    {
                        byte[] btDns2 = new byte[dns2Len];
                        Array.Copy(this.cData, start / 8, btDns2, 0, dns2Len);
                        dns2 = Encoding.ASCII.GetString(btDns2);
                        start += 8 * dns2Len;
                    }
                }
                // The link-local address is the last field. Bytes after it are ignored.
                if ((start / 8) < this.cData.Length)
                {
                    ushort linkLocalLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    if (linkLocalLen > 0)
                    {
                        byte[] btlinkLocal = new byte[linkLocalLen];
                        Array.Copy(this.cData, start / 8, btlinkLocal, 0, linkLocalLen);
                        iPLinkLocal = Encoding.ASCII.GetString(btlinkLocal);
                        start += 8 * linkLocalLen;
                    }
                }
                // RtCode is set only for a non-empty payload. An empty reply leaves RtCode and
                // every field unchanged.
                this.RtCode = 0;
            }
        }
    }
}
