/*
 * Decodes a 6B instruction log report: a fixed 8-byte TID, an antenna byte, then type-tagged
 * fields read until the payload ends. Types 0x01 and 0x02 carry one byte each for Rssi and Result,
 * and 0x03 carries a 16-bit length followed by user data bytes, kept both raw and as hex text.
 * ToString returns the TID hex text.
 */
using System;
using System.Security.Permissions;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 6B指令日志信息上报
    /// </summary>
    [Serializable]
    public class LogBase6bInfo : Message
    {
        /// <summary>
        /// Tid
        /// </summary>
        public string Tid
        {
            get { return this.tid; }
            set { this.tid = value; }
        }

        /// <summary>
        /// Tid(byte[])
        /// </summary>
        public byte[] BTid
        {
            get { return this.bTid; }
            set { this.bTid = value; }
        }

        /// <summary>
        /// 天线号
        /// </summary>
        public byte AntId
        {
            get { return this.antId; }
            set { this.antId = value; }
        }

        /// <summary>
        /// Rssi
        /// </summary>
        public byte Rssi
        {
            get { return this.rssi; }
            set { this.rssi = value; }
        }

        /// <summary>
        /// 操作结果，0 成功
        /// </summary>
        public byte Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// 读取返回的数据
        /// </summary>
        public string Userdata
        {
            get { return this.userdata; }
            set { this.userdata = value; }
        }

        /// <summary>
        /// 读取返回的数据(byte[])
        /// </summary>
        public byte[] BUser
        {
            get { return this.bUser; }
            set { this.bUser = value; }
        }


        private string tid;
        private Byte[] bTid;
        private byte antId;
        private byte rssi;
        private byte result;
        private string userdata;
        private Byte[] bUser;

        /**
         * 构造函数
         */

        public LogBase6bInfo()
        {
        }

        public override void pack()
        {

        }

        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                var offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                // The TID length is fixed at 8 bytes rather than read from the payload, so a
                // payload shorter than 8 bytes makes Array.Copy throw.
                bTid = new Byte[8];
                Array.Copy(cData, offset / 8, bTid, 0, bTid.Length);
                this.tid = Util.ConvertByteArrayToHexString(bTid);
                // Array.Copy does not move the bit offset, so it is advanced by 64 bits here
                // before the antenna byte is read at byte 8.
                offset = offset + 8 * bTid.Length;
                antId = (byte)Util.CalculateVal(ref adata, ref offset, 8);

                // Runs while the bit offset still points inside cData; each pass reads one type
                // byte and then the value that type defines.
                while (offset / 8 < cData.Length)
                {
                    var type = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                    switch (type)
                    {
                        case 0x01:
                            rssi = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x02:
                            result = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x03:
                            var len = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                            // A new array replaces BUser on each 0x03 field, so a zero length
                            // gives an empty BUser and leaves Userdata at its previous value.
                            bUser = new byte[len];
                            if (len > 0)
                            {
                                Array.Copy(cData, offset / 8, bUser, 0, len);
                                userdata = Util.ConvertByteArrayToHexString(bUser);
                                offset = offset + 8 * len;
                            }
                            break;
                        // Unknown types read no value, so the byte after them is taken as the next
                        // type; a value longer than one byte would be split into several type
                        // reads.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Tid字符串
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return tid;
        }
    }
}
