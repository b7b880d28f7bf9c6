/*
 * Builds the frequency-point command (id 0x05): a leading auto-selection byte, an optional list of
 * frequency cursor bytes and an optional non-persistence pair. The one-byte reply is mapped to
 * status text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetFrequency : Message
    {
        private bool automatically;

        public bool Automatically
        {
            get { return automatically; }
            set { automatically = value; }
        }
        /// <summary>
        /// Null or empty means no tag 1 section is sent.
        /// </summary>
        private List<byte> listFreqCursor;

        public List<byte> ListFreqCursor
        {
            get { return listFreqCursor; }
            set { listFreqCursor = value; }
        }
        private int isPersistence = 1;

        public int IsPersistence
        {
            get { return isPersistence; }
            set { isPersistence = value; }
        }

        public MsgBaseSetFrequency()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x05;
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
            // Convert.ToByte turns the flag into 1 for true and 0 for false; this byte always
            // leads the body without a tag.
            Util.ConvertIntToBitArray(Convert.ToByte(automatically), 8).CopyTo(v, vp); vp += 8;
            if (null != listFreqCursor && listFreqCursor.Count > 0)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                // The cursor count goes in 16 bits before the cursor bytes; e.g. Automatically
                // false with cursors 5 and 9 gives 00, tag 01, a count of 2, then 05 09, so m = 6.
                Util.ConvertIntToBitArray((uint)listFreqCursor.Count, 16).CopyTo(v, vp); vp += 16;
                foreach (byte fc in listFreqCursor)
                {
                    Util.ConvertIntToBitArray(fc, 8).CopyTo(v, vp); vp += 8;
                }
            }
            // Only 0 adds the tag 2 pair; the default 1 sends nothing.
            if (0 == isPersistence)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray((uint)isPersistence, 8).CopyTo(v, vp); vp += 8;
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
            // Codes 0x00 to 0x04 have text; other codes update only RtCode, and bodies that are
            // not exactly one byte long are ignored.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "The channel number is not in the current frequency band.");
            map.Add(0x02, "Invalid frequency points.");
            map.Add(0x03, "Other error.");
            map.Add(0x04, "Save failure.");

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
