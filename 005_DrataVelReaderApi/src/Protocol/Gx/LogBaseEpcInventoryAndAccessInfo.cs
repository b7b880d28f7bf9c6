/*
 * Decodes an EPC inventory report that may also carry results of other tag operations. After the
 * EPC length, the EPC bytes, a 16-bit PC and an antenna byte, type-tagged fields follow until the
 * payload ends: 0x01 gives a one-byte RSSI, 0x02 a 32-bit frequency point, and any other type is
 * read as an access result entry appended to AccessRtList. Each call to ackUnpack with a non-empty
 * payload starts a new list, so entries from an earlier payload are dropped.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 读取epc和tid标签日志信息上报
    /// </summary>
    [Serializable]
    public class LogBaseEpcInventoryAndAccessInfo : Message
    {

        /// <summary>
        /// Epc
        /// </summary>
        public string Epc
        {
            get { return this.epc; }
            set { this.epc = value; }
        }

        /// <summary>
        /// Epc(byte[])
        /// </summary>
        public byte[] BEpc
        {
            get { return this.bEpc; }
            set { this.bEpc = value; }
        }

        /// <summary>
        /// Pc
        /// </summary>
        public ushort Pc
        {
            get { return this.pc; }
            set { this.pc = value; }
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
        /// 操作结果:0成功
        /// </summary>
        public byte Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// 协议中定义频点
        /// </summary>
        public uint FrequencyPoint
        {
            get { return this.frequencyPoint; }
            set { this.frequencyPoint = value; }
        }

        /// <summary>
        /// 其它指令操作结果
        /// </summary>
        public List<ParamEpcAccessRT> AccessRtList
        {
            get { return this.accessRtList; }
            set { this.accessRtList = value; }
        }

        private string epc;
        private Byte[] bEpc;
        private ushort pc;
        private byte antId;
        private byte rssi;
        private byte result;
        private uint frequencyPoint;
        /// <summary>
        /// Holds one entry per type-tagged field other than 0x01 and 0x02, in payload order; the
        /// type byte itself is not kept in the entry.
        /// </summary>
        private List<ParamEpcAccessRT> accessRtList;

        public LogBaseEpcInventoryAndAccessInfo()
        {

        }

        /**
        * 日志上报数据解包
        */
        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                // Example: a 12-byte EPC puts the PC at bytes 14 and 15 and the antenna byte at
                // 16, with the first type byte at 17.
                var epcLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                if (epcLen > 0)
                {
                    this.bEpc = new byte[epcLen];
                    Array.Copy(this.cData, offset / 8, this.bEpc, 0, epcLen);
                    this.epc = Util.ConvertByteArrayToHexString(this.bEpc);
                    // Array.Copy leaves the bit offset untouched, so the EPC width is added before
                    // the PC is read.
                    offset = offset + 8 * epcLen;
                }
                pc = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                antId = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                // Made only for a non-empty payload, so AccessRtList stays null for a new instance
                // whose payload was null or empty.
                accessRtList = new List<ParamEpcAccessRT>();
                while (offset / 8 < cData.Length)
                {
                    var type = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                    switch (type)
                    {
                        case 0x01:
                            rssi = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x02:
                            frequencyPoint = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        default:
                            var accessResult = new ParamEpcAccessRT();
                            // The 16-bit length counts the result byte plus the returned data: a
                            // length of 5 means one result byte and 4 data bytes.
                            var len = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                            accessResult.Result = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            // With a length of 0 or 1 no data array is assigned and only the
                            // result is kept; the result byte is read even when the length is 0.
                            if (len > 1)
                            {
                                accessResult.RtData = new byte[len - 1];
                                Array.Copy(cData, offset / 8, accessResult.RtData, 0, accessResult.RtData.Length);
                                offset = offset + 8 * accessResult.RtData.Length;
                            }
                            accessRtList.Add(accessResult);
                            break;
                    }
                }
            }

        }

    }
}
