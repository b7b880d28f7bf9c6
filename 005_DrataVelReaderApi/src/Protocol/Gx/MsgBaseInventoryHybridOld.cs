/*
 * Builds a fixed 6-byte request for a combined GB and 6B inventory, then reads its one-byte result
 * code. The request is a 32-bit antenna mask followed by one byte each for the 6B and GB inventory
 * settings.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 同时盘存ISO模式(GB/T29768)和ISO标签(ISO18000-6B/6-C)
    /// </summary>
    public class MsgBaseInventoryHybridOld : Message
    {
        private UInt32 antennaEnable;

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        /// <summary>
        /// Written as-is in the byte after the antenna mask; this class neither checks nor
        /// interprets its value.
        /// </summary>
        private byte inventory6b;

        public byte Inventory6b
        {
            get { return inventory6b; }
            set { inventory6b = value; }
        }
        private byte inventoryGb;

        public byte InventoryGb
        {
            get { return inventoryGb; }
            set { inventoryGb = value; }
        }


        public MsgBaseInventoryHybridOld()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 160;
                this.m = 0;
            }
            catch (Exception)
            {
            }
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];

            int _pos = 0;
            // There are no optional sections, so the body is always 4 + 1 + 1 = 6 bytes and m is
            // always 6.
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            Util.ConvertIntToBitArray(inventory6b, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            Util.ConvertIntToBitArray(inventoryGb, 8).CopyTo(bitBuffer, _pos); _pos += 8;

            bool[] target = new bool[_pos];
            Array.Copy(bitBuffer, 0, target, 0, _pos);

            this.cData = Util.ConvertBitArrayToByteArray(target);
            this.m = this.cData.Length; //消息体数据长度
        }
        public override void ackUnpack()
        {
            Dictionary<byte, String> dic = new Dictionary<byte, String>();
            dic.Add((byte)0, "Success.");
            dic.Add((byte)1, "Other error.");
            // Only a reply of exactly one byte is decoded. Only codes 0 and 1 have text, so any
            // other code sets RtCode and leaves RtMsg as it was.
            if (null != this.cData && cData.Length == 1)
            {
                RtCode = cData[0];

                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
            }
        }
    }
}
