/*
 * Queries the IP and DNS settings of the WIFI interface. pack builds a request body that
 * optionally names one interface through NetworkId. ackUnpack decodes the reply in fixed order: an
 * address-mode byte, then five four-byte IPv4 addresses turned into dotted strings, then an
 * optional ASCII IPv6 link-local text. pack writes cData and ackUnpack reads it. The constructor
 * sets mt_8_11 "0001" and msgId 54.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询WIFI网口IP与DNS信息（单播）
    /// </summary>
    public class MsgAppGetWifiIp : Message
    {
        /// <summary>
        /// 自动/手动
        /// </summary>
        private byte autoIp = 0;
        /// <summary>
        /// IP地址
        /// </summary>
        private string iP = null;
        /// <summary>
        /// 子网掩码
        /// </summary>
        private string mask = null;
        /// <summary>
        /// 网关地址
        /// </summary>
        private string gateway = null;
        /// <summary>
        /// DNS1
        /// </summary>
        private string dns1 = null;
        /// <summary>
        /// DNS2
        /// </summary>
        private string dns2 = null;
        /// <summary>
        /// 查询的网口ID
        /// </summary>
        private uint networkId = 0xFFFFFFFF;
        /// <summary>
        /// IPv6链路本地地址
        /// </summary>
        private string linkLocalIpv6 = "";

        /// <summary>
        /// 自动/手动
        /// </summary>
        public byte AutoIp
        {
            get { return autoIp; }
            set { autoIp = value; }
        }
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        /// <summary>
        /// 网关地址
        /// </summary>
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        /// <summary>
        /// DNS1
        /// </summary>
        public string Dns1
        {
            get { return dns1; }
            set { dns1 = value; }
        }
        /// <summary>
        /// DNS2
        /// </summary>
        public string Dns2
        {
            get { return dns2; }
            set { dns2 = value; }
        }
        /// <summary>
        /// 查询的网口ID
        /// </summary>
        public uint NetworkId
        {
            get { return networkId; }
            set { networkId = value; }
        }
        /// <summary>
        /// IPv6链路本地地址
        /// </summary>
        public string LinkLocalIpv6
        {
            get { return linkLocalIpv6; }
            set { linkLocalIpv6 = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGetWifiIp()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 54;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            // uint.MaxValue, the field's initial value, means no interface was chosen. In that
            // case offset stays 0 and the body is empty. Otherwise the body is five bytes: the
            // parameter tag 1, then the 32-bit interface ID.
            if (uint.MaxValue != this.networkId)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bits, offset);
                offset += 8;
                Util.ConvertIntToBitArray(networkId, 32).CopyTo(bits, offset);
                offset += 32;
            }
            // Only the bits written are kept, so with the default NetworkId zero bits are copied.
            bool[] bbits = new bool[offset];
            Array.Copy(bits, 0, bbits, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(bbits);
            this.m = this.cData.Length;

        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty reply leaves every field at its previous value and RtCode untouched.
            if (cData != null && cData.Length != 0)
            {
                int offset = 0;
                BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                // Fields are read strictly in wire order, and each CalculateVal call advances
                // offset by the width it reads. Reordering any of these reads shifts every later
                // field.
                autoIp = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                iP = ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString();
                // The mask, gateway and both DNS addresses follow immediately, each in the same
                // four-byte layout as the IP.
                mask = ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString();
                gateway = ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString();
                dns1 = ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString();
                // After dns2, offset is 8 + 5 × 32 = 168 bits, which is byte 21. The fixed part of
                // the reply is therefore 21 bytes.
                dns2 = ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString() + "." +
                    ((byte)Util.CalculateVal(ref dataBits, ref offset, 8)).ToString();
                // Anything past those 21 bytes is treated as the IPv6 section. A reply of exactly
                // 21 bytes leaves LinkLocalIpv6 at its previous value, "" for a new instance.
                if (offset / 8 < cData.Length)
                {
                    // This byte is read only to step past it, and its value is discarded. A 16-bit
                    // length follows, so the text starts at bit 168 + 8 + 16 = 192, which is byte
                    // 24.
                    Util.CalculateVal(ref dataBits, ref offset, 8);
                    UInt16 id = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                    // A zero length keeps the previous LinkLocalIpv6. A length running past the
                    // end of cData makes Array.Copy throw.
                    if (id > 0)
                    {
                        byte[] stringBytes = new byte[id];
                        Array.Copy(cData, offset / 8, stringBytes, 0, id);
                        // The IPv6 text is decoded as ASCII, while the WIFI status and hotspot
                        // replies in this namespace decode their text as UTF-8.
                        this.linkLocalIpv6 = Encoding.ASCII.GetString(stringBytes);
                        offset += 8 * id;
                    }
                }
                // RtCode becomes 0 for any non-empty reply, with or without the IPv6 section.
                this.RtCode = 0;
            }
        }
        #endregion
    }
}
