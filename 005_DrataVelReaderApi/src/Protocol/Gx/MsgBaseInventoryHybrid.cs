/*
 * Builds a mixed inventory command covering four protocol families and interprets its one-byte
 * status reply. pack writes a 32-bit antenna mask and a mode byte. It then adds an optional block
 * for each parameter object that is set, in a fixed order. Each block is an id byte, a 16-bit
 * length and the bytes from that object's toBytes. ackUnpack turns the reply byte into RtCode and,
 * for known codes, RtMsg.
 */
using System;
using System.Collections.Generic;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 混合盘存
    /// </summary>
    [Serializable]
    public class MsgBaseInventoryHybrid : Message
    {
        /// <summary>
        /// Written as a full 32-bit value at the start of the command.
        /// </summary>
        private uint antennaEnable;
        /// <summary>
        /// 天线端口
        /// </summary>
        public uint AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        private byte inventoryMode;
        /// <summary>
        /// 1 Answer模式2 超高频和6B标签混合询查 
        /// </summary>
        public byte InventoryMode
        {
            get { return inventoryMode; }
            set { inventoryMode = value; }
        }

        /// <summary>
        /// Each of these four parameter objects is optional. A null object adds nothing to the
        /// command. A non-null object adds a block with its own id: 1 for Epc, 2 for 6b, 3 for Gb
        /// and 4 for Gjb.
        /// </summary>
        ParamHybridEpc hybridEpc;
        public ParamHybridEpc HybridEpc
        {
            get { return hybridEpc; }
            set { hybridEpc = value; }
        }

        ParamHybrid6b hybrid6b;
        public ParamHybrid6b Hybrid6b
        {
            get { return hybrid6b; }
            set { hybrid6b = value; }
        }

        ParamHybridGb hybridGb;
        public ParamHybridGb HybridGb
        {
            get { return hybridGb; }
            set { hybridGb = value; }
        }

        ParamHybridGjb hybridGjb;
        public ParamHybridGjb HybridGjb
        {
            get { return hybridGjb; }
            set { hybridGjb = value; }
        }

        public MsgBaseInventoryHybrid()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xa0;
                m = 0;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Bits are staged in a bool array sized by BUFFER_SIZE * 8, so the whole command must fit
        /// within BUFFER_SIZE bytes. len tracks how many bits have been written.
        /// </summary>
        public override void pack()
        {
            bool[] bArray = new bool[Message.BUFFER_SIZE * 8];
            int len = 0;
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bArray, len);
            len += 32;
            Util.ConvertIntToBitArray((uint)(inventoryMode), 8).CopyTo(bArray, len);
            len += 8;
            // When toBytes returns bytes, the block is id, then length, then data. For example, 5
            // bytes give 01 00 05 followed by those 5 bytes.
            if (hybridEpc != null)
            {
                byte[] bParamValue = hybridEpc.toBytes();
                if (bParamValue != null && bParamValue.Length > 0)
                {
                    Util.ConvertIntToBitArray((uint)(1), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(bParamValue.Length), 16).CopyTo(bArray, len);
                    len += 16;
                    Util.ConvertByteArrayToBitArray(bParamValue).CopyTo(bArray, len);
                    len += 8 * bParamValue.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray((uint)(1), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(0), 16).CopyTo(bArray, len);
                    len += 16;
                }
            }
            if (hybrid6b != null)
            {
                byte[] bParamValue = hybrid6b.toBytes();
                if (bParamValue != null && bParamValue.Length > 0)
                {
                    Util.ConvertIntToBitArray((uint)(2), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(bParamValue.Length), 16).CopyTo(bArray, len);
                    len += 16;
                    Util.ConvertByteArrayToBitArray(bParamValue).CopyTo(bArray, len);
                    len += 8 * bParamValue.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray((uint)(2), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(0), 16).CopyTo(bArray, len);
                    len += 16;
                }
            }
            if (hybridGb != null)
            {
                byte[] bParamValue = hybridGb.toBytes();
                if (bParamValue != null && bParamValue.Length > 0)
                {
                    Util.ConvertIntToBitArray((uint)(3), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(bParamValue.Length), 16).CopyTo(bArray, len);
                    len += 16;
                    Util.ConvertByteArrayToBitArray(bParamValue).CopyTo(bArray, len);
                    len += 8 * bParamValue.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray((uint)(3), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(0), 16).CopyTo(bArray, len);
                    len += 16;
                }
            }
            if (hybridGjb != null)
            {
                byte[] bParamValue = hybridGjb.toBytes();
                if (bParamValue != null && bParamValue.Length > 0)
                {
                    Util.ConvertIntToBitArray((uint)(4), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(bParamValue.Length), 16).CopyTo(bArray, len);
                    len += 16;
                    Util.ConvertByteArrayToBitArray(bParamValue).CopyTo(bArray, len);
                    len += 8 * bParamValue.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray((uint)(4), 8).CopyTo(bArray, len);
                    len += 8;
                    Util.ConvertIntToBitArray((uint)(0), 16).CopyTo(bArray, len);
                    len += 16;
                }
            }
            // Trims the staged bits to exactly len. cData therefore holds only what was written: 5
            // bytes when no parameter object is set.
            bool[] baNewData = new bool[len];
            Array.Copy(bArray, 0, baNewData, 0, len);
            cData = Util.ConvertBitArrayToByteArray(baNewData);
            // m is set to the byte count of the packed cData.
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> dicRtCodeMap = new Dictionary<byte, string>
           {
               {(byte)0x00 , "Success."},
               {(byte)0x01 , "Other error."}
           };

            // Only a reply of exactly one byte is interpreted. Any other length leaves RtCode and
            // RtMsg unchanged. A code outside the map (0x00 or 0x01) updates RtCode but not RtMsg.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (dicRtCodeMap.ContainsKey(RtCode))
                {
                    RtMsg = dicRtCodeMap[RtCode];
                }
            }
        }
    }
}
