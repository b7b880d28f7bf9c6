/*
 * Builds the tag log settings command (id 0x09) with optional RepeatedTime and RssiTV fields and
 * an optional non-persistence pair, then maps the one-byte reply to status text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetTagLog : Message
    {

        /// <summary>
        /// 0xFFFFFFFF means unset; any other value is sent in a 16-bit field, so only values up to
        /// 0xFFFF fit.
        /// </summary>
        private uint repeatedTime = 0xFFFFFFFF;
        public uint RepeatedTime
        {
            get { return repeatedTime; }
            set { repeatedTime = value; }
        }

        private byte rssiTV = 0xFF;

        public byte RssiTV
        {
            get { return rssiTV; }
            set { rssiTV = value; }
        }

        private int isPersistence = 1;

        public int IsPersistence
        {
            get { return isPersistence; }
            set { isPersistence = value; }
        }

        public MsgBaseSetTagLog()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x09;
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
            // Example: RepeatedTime 100 with everything else at default gives tag 01 followed by
            // 100 in 16 bits, so m = 3.
            if (0xFFFFFFFF != repeatedTime)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(repeatedTime, 16).CopyTo(v, vp); vp += 16;
            }
            // 0xFF is the unset sentinel for RssiTV, so that value is never sent.
            if (0xFF != rssiTV)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(rssiTV, 8).CopyTo(v, vp); vp += 8;
            }
            // Persistence uses tag 0xFF, as in the baseband command, and only the value 0 is ever
            // sent.
            if (0 == isPersistence)
            {
                Util.ConvertIntToBitArray(0xFF, 8).CopyTo(v, vp); vp += 8;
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
            // Codes 0x00 to 0x02 have text; others update only RtCode, and bodies that are not
            // exactly one byte long are ignored.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Parameter reader is not supported.");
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
