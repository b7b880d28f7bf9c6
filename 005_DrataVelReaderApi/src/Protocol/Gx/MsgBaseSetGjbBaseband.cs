/*
 * Builds a baseband command (id 228) whose rate and coding settings are first packed bitwise into
 * two bytes. Those bytes are sent as tag-value pairs together with an optional inventory flag, and
 * the one-byte reply is mapped to status text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetGjbBaseband : Message
    {
        private byte rateBit7 = 0;

        public byte RateBit7
        {
            get { return rateBit7; }
            set { rateBit7 = value; }
        }

        private byte rateBit6 = 0;

        public byte RateBit6
        {
            get { return rateBit6; }
            set { rateBit6 = value; }
        }

        private byte rateK = 0;

        public byte RateK
        {
            get { return rateK; }
            set { rateK = value; }
        }

        private byte rateReverseCoding = 0;

        public byte RateReverseCoding
        {
            get { return rateReverseCoding; }
            set { rateReverseCoding = value; }
        }

        /// <summary>
        /// The defaults CIN 4 and CCN 3 pack into the coding byte 0x43.
        /// </summary>
        private byte cIN = 0x04;

        public byte CIN
        {
            get { return cIN; }
            set { cIN = value; }
        }

        private byte cCN = 0x03;

        public byte CCN
        {
            get { return cCN; }
            set { cCN = value; }
        }

        private byte inventoryFlag = 0xFF;

        public byte InventoryFlag
        {
            get { return inventoryFlag; }
            set { inventoryFlag = value; }
        }

        public MsgBaseSetGjbBaseband()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                // 228 is given in decimal; in hex it is 0xE4.
                msgType.msgId = 228;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// encode,message constructor
        /// </summary>
        public override void pack()
        {
            bool[] v = new bool[BUFFER_SIZE * 8];
            int vp = 0;
            // Inputs are shifted unmasked into one byte: RateBit7 to bit 7, RateBit6 to bit 6,
            // RateK to bits 2 to 5 and RateReverseCoding to bits 0 and 1. Values wider than their
            // bits overlap their neighbours or are cut off by the byte cast.
            byte rate = 0;
            rate = (byte)(rate | (rateBit7 << 7));
            rate = (byte)(rate | (rateBit6 << 6));
            rate = (byte)(rate | (rateK << 2));
            rate = (byte)(rate | rateReverseCoding);

            // CIN fills the high nibble and CCN the low nibble.
            byte cc = 0;
            cc = (byte)(cc | (cIN << 4));
            cc = (byte)(cc | cCN);

            // A byte is skipped only when it comes out as 0xFF, e.g. both single bits 1, K 15 and
            // reverse coding 3. The all-zero default rate is still sent, so with defaults the body
            // is 01 00 02 43 and m = 4.
            if (0xFF != rate)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(rate, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != cc)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(cc, 8).CopyTo(v, vp); vp += 8;
            }
            // 0xFF is the unset sentinel for the inventory flag.
            if (0xFF != inventoryFlag)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(inventoryFlag, 8).CopyTo(v, vp); vp += 8;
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
            // Codes 0x00 to 0x05 have text; others update only RtCode, and bodies that are not
            // exactly one byte long are ignored.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Parameter reader is not supported.");
            map.Add(0x02, "Session parameter error.");
            map.Add(0x03, "Inventory parameter error.");
            map.Add(0x04, "Other error.");
            map.Add(0x05, "Save failure.");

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
