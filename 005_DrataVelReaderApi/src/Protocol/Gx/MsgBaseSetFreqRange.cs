/*
 * Sets the reader's frequency range (id 0x03) from an index byte plus an optional non-persistence
 * pair, and maps the one-byte reply to status text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetFreqRange : Message
    {
        /// <summary>
        /// No sentinel: the index byte is always sent, and it is 0 by default.
        /// </summary>
        private byte freqRangeIndex;

        public byte FreqRangeIndex
        {
            get { return freqRangeIndex; }
            set { freqRangeIndex = value; }
        }
        private int isPersistence = 1;

        public int IsPersistence
        {
            get { return isPersistence; }
            set { isPersistence = value; }
        }
        public MsgBaseSetFreqRange()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x03;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        public override void pack()
        {
            bool[] v = new bool[BUFFER_SIZE * 8];
            int vp = 0;
            // The index leads the body without a tag; e.g. index 3 gives the body 03 and m = 1.
            Util.ConvertIntToBitArray(freqRangeIndex, 8).CopyTo(v, vp); vp += 8;
            // A non-persistent request adds tag 1 and value 0, so index 3 becomes 03 01 00 with m
            // = 3.
            if (0 == isPersistence)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray((uint)isPersistence, 8).CopyTo(v, vp); vp += 8;
            }
            bool[] r = new bool[vp];
            System.Array.Copy(v, 0, r, 0, vp);
            cData = Util.ConvertBitArrayToByteArray(r);
            m = cData.Length;
        }
        public override void ackUnpack()
        {
            // Codes 0x00 to 0x02 have text; others change only RtCode, and a body that is not
            // exactly one byte long changes nothing.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Frequency parameter reader is not supported.");
            map.Add(0x02, "Save failure.");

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
