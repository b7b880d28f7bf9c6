/*
 * Builds an inventory interval command whose body is an on/off byte, followed by the interval and
 * inventory times when switched on, and maps the one-byte reply to status text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetInventoryInterval : Message
    {
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// Both times are written as 16-bit values, so ushort covers their full range.
        /// </summary>
        private ushort intervalTime;

        public ushort IntervalTime
        {
            get { return intervalTime; }
            set { intervalTime = value; }
        }
        private ushort inventoryTime;

        public ushort InventoryTime
        {
            get { return inventoryTime; }
            set { inventoryTime = value; }
        }

        public MsgBaseSetInventoryInterval()
        {

        }
        /// <summary>
        /// encode,message constructor
        /// </summary>
        public override void pack()
        {
            bool[] v = new bool[BUFFER_SIZE * 8];
            int vp = 0;
            // The on/off byte always leads the body without a tag.
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(v, vp); vp += 8;

            // Only the value 1 adds the times: OnOff 1 gives 1 + 3 + 3 bytes, so m = 7. OnOff 0,
            // or any other value, gives m = 1 and ignores both times.
            if (1 == onOff)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(intervalTime, 16).CopyTo(v, vp); vp += 16;
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(inventoryTime, 16).CopyTo(v, vp); vp += 16;
            }

            bool[] r = new bool[vp];
            System.Array.Copy(v, 0, r, 0, vp);
            cData = Util.ConvertBitArrayToByteArray(r);
            m = cData.Length;
        }
        /// <summary>
        /// return parameter setting result
        /// </summary>
        public override void ackUnpack()
        {
            // Codes 0x00 to 0x03 have text; others update only RtCode, and bodies that are not
            // exactly one byte long are ignored.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Parameter error.");
            map.Add(0x02, "Other error.");
            map.Add(0x03, "Save failure.");

            if (cData != null && cData.Length == 1)
            {

                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }

            }
        }

    }
}
