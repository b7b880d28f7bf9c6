/*
 * Parses the device's HTTP tag-report settings from a reply; the request has no parameters.
 * ackUnpack first reads a fixed seven-byte header (switch, cycle, format, timeout, cache switch).
 * It then loops over typed entries until the payload is used up. Each entry is a type byte, and
 * for the handled types a 16-bit length and an ASCII string. Types below 3 add to the URL list,
 * and types 0x10 to 0x13 fill the four ATMA strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// HTTP标签数据上报开启和关闭
    /// </summary>
    public class MsgAppGetHttpReport:Message
    {
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private ushort cycle;

        /// <summary>
        /// 数据上报周期
        /// </summary>
        public ushort Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }
        private byte format;

        /// <summary>
        /// 数据上报格式
        /// </summary>
        public byte Format
        {
            get { return format; }
            set { format = value; }
        }
        ushort timeout;
        /// <summary>
        ///请求超时时间
        /// </summary>
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        byte cacheOnOff;

        /// <summary>
        ///缓存开启和关闭
        /// </summary>
        public byte CacheOnOff
        {
            get { return cacheOnOff; }
            set { cacheOnOff = value; }
        }

        List<string> lsUrl;

        /// <summary>
        /// URL
        /// </summary>
        public List<string> LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }
        string aTMAKey;
        /// <summary>
        /// ATMAKey
        /// </summary>
        public string ATMAKey
        {
            get { return aTMAKey; }
            set { aTMAKey = value; }
        }
        string aTMAOrganization;
        /// <summary>
        /// ATMAOrg
        /// </summary>
        public string ATMAOrganization
        {
            get { return aTMAOrganization; }
            set { aTMAOrganization = value; }
        }
        string aTMATenant;
        /// <summary>
        /// ATMA租户标识
        /// </summary>
        public string ATMATenant
        {
            get { return aTMATenant; }
            set { aTMATenant = value; }
        }
        string aTMASitey;
        /// <summary>
        /// ATMA站点
        /// </summary>
        public string ATMASitey
        {
            get { return aTMASitey; }
            set { aTMASitey = value; }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetHttpReport()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 42;
                this.m = 0;
            }
            catch
            {
                 
            }
        }
        /// <summary>
        /// pack params
        /// </summary>
        public override void pack()
        {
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
                // Header layout in bits: 8 + 16 + 8 + 16 + 8 = 56, so typed entries start at byte
                // 7.
                onOff = (byte)Util.CalculateVal(ref ba, ref start, 8);
                cycle = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                format = (byte)Util.CalculateVal(ref ba, ref start, 8);
                timeout = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                cacheOnOff = (byte)Util.CalculateVal(ref ba, ref start, 8);
                // The URL list is replaced on every unpack, unlike the ATMA strings, which keep
                // old values when their entry is absent.
                lsUrl = new List<string>();
                // The loop runs while start / 8 is inside the payload. Example: with a 7-byte
                // header and one URL entry of length 10, the loop stops at byte 7 + 1 + 2 + 10 =
                // 20.
                while ((start / 8) < this.cData.Length)
                {
                    byte valTmpType = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    // Types 0, 1 and 2 are all treated as URLs, in the order they arrive.
                    if (valTmpType < 3)
                    {
                        ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                        byte[] btValue = new byte[valLen];
                        // A zero-length URL consumes its three header bytes and adds no list item.
                        if (valLen > 0)
                        {
                            // Array.Copy does not move the bit cursor, so start is advanced by
                            // hand two lines below.
                            Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                            string valTmp = Encoding.ASCII.GetString(btValue);
                            start += 8 * valLen;
                            lsUrl.Add(valTmp);
                        }
                    }
                    else
                    {
                        switch (valTmpType)
                        {
                            // Each ATMA case repeats the URL pattern but stores into its own
                            // field. A later entry of the same type overwrites an earlier one.
                            case 0x10:
                                {
                                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                                    byte[] btValue = new byte[valLen];
                                    if (valLen > 0)
                                    {
                                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                                        aTMAKey = Encoding.ASCII.GetString(btValue);
                                        start += 8 * valLen;
                                    }
                                }
                                break;
                            case 0x11:
                                {
                                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                                    byte[] btValue = new byte[valLen];
                                    if (valLen > 0)
                                    {
                                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                                        aTMAOrganization = Encoding.ASCII.GetString(btValue);
                                        start += 8 * valLen;
                                    }
                                }
                                break;
                            case 0x12:
                                {
                                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                                    byte[] btValue = new byte[valLen];
                                    if (valLen > 0)
                                    {
                                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                                        aTMATenant = Encoding.ASCII.GetString(btValue);
                                        start += 8 * valLen;
                                    }
                                }
                                break;
                            case 0x13:
                                {
                                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                                    byte[] btValue = new byte[valLen];
                                    if (valLen > 0)
                                    {
                                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                                        aTMASitey = Encoding.ASCII.GetString(btValue);
                                        start += 8 * valLen;
                                    }
                                }
                                break;
                            // An unknown type consumes only its type byte. Any length and body
                            // that follow are then read as new entries.
                            default:
                                break;
                        }

                    }

                }
                // RtCode is set only when the payload is non-empty.
                this.RtCode = 0;
            }
        }
    }
}
