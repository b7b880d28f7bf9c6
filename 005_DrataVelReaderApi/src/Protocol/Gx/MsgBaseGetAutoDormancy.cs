/*
 * Parses the reader's automatic-sleep settings from a reply. ackUnpack reads a fixed on/off byte
 * and a 16-bit idle time. It then reads optional tagged fields until the payload is used up, and
 * finally sets RtCode to 0.
 */
using System;
using System.Collections;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取读写器自动休眠参数
    /// </summary>
    public class MsgBaseGetAutoDormancy : Message
    {
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        private ushort freeTime;
        public ushort FreeTime
        {
            get { return freeTime; }
            set { freeTime = value; }
        }

        private ushort inventoryTime;
        public ushort InventoryTime
        {
            get { return inventoryTime; }
            set { inventoryTime = value; }
        }

        public MsgBaseGetAutoDormancy()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x0e;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null or empty cData leaves every field and RtCode unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null)
            {
                if (cData.Length == 0)
                {
                }
                else
                {
                    int len = 0;
                    BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);
                    // The layout is positional: onOff is the first byte and freeTime the next 16
                    // bits, so a reply must carry at least 3 bytes.
                    onOff = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    freeTime = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);
                    // Each CalculateVal call moves len forward by the width it read, so the loop
                    // ends once len / 8 reaches the payload length.
                    while (len / 8 < cData.Length)
                    {
                        byte value = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                        // Only tag 1 carries data (a 16-bit inventoryTime). Any other tag byte is
                        // consumed on its own, and the next byte is read as a new tag.
                        if (value == 1)
                        {
                            inventoryTime = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);
                        }
                    }
                    RtCode = 0;
                }
            }
        }
    }
}
