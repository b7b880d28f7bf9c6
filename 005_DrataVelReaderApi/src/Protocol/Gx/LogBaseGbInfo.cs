/*
 * Decodes a tag report from cData into typed fields. The payload starts with a 16-bit EPC byte
 * count and the EPC bytes, a 16-bit PC and an 8-bit antenna number, then one-byte type codes each
 * followed by a value. Fixed-width values come from Util.CalculateVal reading a bit view of cData.
 * Variable blocks carry a 16-bit byte count and are copied straight from cData once Fits confirms
 * they lie inside it, and they are kept both raw and as hex text. If a block overruns the payload,
 * parsing stops and the fields read before it stay set.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
using System.IO.Ports;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Label returns definition
    /// </summary>
    [Serializable]
    public class LogBaseGbInfo : Message
    {

        #region Fields
        /// <summary>
        /// Hex text of bEpc; stays null when the EPC count is zero.
        /// </summary>
        private string epc;
        private byte[] bEpc;
        /// <summary>
        /// Set only for a TID count above zero; a zero count gives an empty bTid and leaves this at
        /// its earlier value.
        /// </summary>
        private string tid;
        private byte[] bTid;
        private ushort pc;
        private byte antId;
        private byte rssi;
        private string userdata;
        private byte[] bUser;
        private string epcBlock;
        private byte[] bEpcBlock;
        private uint frequencyPoint;
        private byte phase;
        private byte result;
        #endregion
        #region Properties
        public string Epc
        {
            get { return epc; }
            set { epc = value; }
        }
        /// <summary>
        /// Epc data
        /// </summary>
        public byte[] BEpc
        {
            get { return bEpc; }
            set { bEpc = value; }
        }
        public string Tid
        {
            get { return tid; }
            set { tid = value; }
        }
        public byte[] BTid
        {
            get { return bTid; }
            set { bTid = value; }
        }
        public ushort Pc
        {
            get { return pc; }
            set { pc = value; }
        }
        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }
        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }
        public byte Result
        {
            get { return result; }
            set { result = value; }
        }
        public string Userdata
        {
            get { return userdata; }
            set { userdata = value; }
        }
        public byte[] BUser
        {
            get { return bUser; }
            set { bUser = value; }
        }
        public uint FrequencyPoint
        {
            get { return frequencyPoint; }
            set { frequencyPoint = value; }
        }
        public byte Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        public string EpcBlock
        {
            get { return epcBlock; }
            set { epcBlock = value; }
        }
        /// <summary>
        /// Get Block Epc data
        /// </summary>
        public byte[] BEpcBlock
        {
            get { return bEpcBlock; }
            set { bEpcBlock = value; }
        }
        #endregion
        /// <summary>
        /// True when count bytes from byte offset bitIndex / 8 lie inside cData; for example, with
        /// 30 payload bytes and i at 160, a count of 10 fits and 11 does not.
        /// </summary>
        private bool Fits(int bitIndex, int count)
        {
            return bitIndex / 8 + count <= cData.Length;
        }
        #region constructor
        public LogBaseGbInfo()
        { }
        #endregion
        /// <summary>
        /// Unpacked command response data
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty payload is not parsed, so every field keeps its previous value.
            if (cData != null && cData.Length != 0)
            {
                // i is a bit cursor; i / 8 is the byte offset used for copies, and each copied
                // block moves i by 8 per byte.
                int i = 0;
                BitArray bAdata = Util.ConvertByteArrayToBitArray(cData);
                // For example, an EPC count of 12 means the next 96 bits are EPC bytes; a count of
                // 0 skips straight to PC.
                ushort length = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                if (length > 0)
                {
                    // An EPC that overruns the payload ends parsing before PC and antenna are
                    // read.
                    if (!Fits(i, length)) return;
                    bEpc = new byte[length];
                    Array.Copy(cData, i / 8, bEpc, 0, length);
                    epc = Util.ConvertByteArrayToHexString(bEpc);
                    i = i + 8 * (int)length;
                }
                // PC and antenna always follow the EPC block in this order, before any typed
                // items.
                pc = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);

                antId = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                // Items may come in any order, and a repeated type overwrites the earlier value. A
                // type with no case here uses up only its own byte, and the byte after it is read
                // as another type.
                while (i / 8 < cData.Length)
                {
                    byte byType = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                    switch (byType)
                    {
                        case (byte)ParamEpcEx.RSSI:
                            {
                                rssi = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.RESULT:
                            {
                                result = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.TID:
                            {
                                // TID and USER carry a 16-bit byte count; for example, a count of
                                // 12 with i at 80 copies bytes 10 to 21 and moves i to 176.
                                ushort tidLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, tidLength)) return;
                                bTid = new byte[tidLength];
                                if (tidLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bTid, 0, tidLength);
                                    tid = Util.ConvertByteArrayToHexString(bTid);
                                    i = i + 8 * (int)tidLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.USER:
                            {
                                ushort userLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, userLength)) return;
                                bUser = new byte[userLength];
                                if (userLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bUser, 0, userLength);
                                    userdata = Util.ConvertByteArrayToHexString(bUser);
                                    i = i + 8 * (int)userLength;
                                }
                            }
                            break;

                        case (byte)ParamEpcEx.RFID_RF_CHID_NUM:
                            {
                                // The frequency point takes a full 32-bit value.
                                frequencyPoint = (uint)Util.CalculateVal(ref bAdata, ref i, 32);
                            }
                            break;
                        case (byte)ParamEpcEx.PHASE:
                            {
                                phase = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.EPC_BLOCK:
                            {
                                // Uses the same counted-block layout as TID, with the hex text
                                // stored through the EpcBlock property.
                                ushort blockLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, blockLength)) return;
                                bEpcBlock = new byte[blockLength];
                                if (blockLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bEpcBlock, 0, blockLength);
                                    EpcBlock = Util.ConvertByteArrayToHexString(bEpcBlock);
                                    i = i + 8 * (int)blockLength;
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
