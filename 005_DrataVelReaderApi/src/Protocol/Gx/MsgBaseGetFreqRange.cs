/*
 * Requests the reader's current frequency range index with an empty body (id 0x04) and reads the
 * one-byte reply into FreqRangeIndex.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseGetFreqRange : Message
    {
        /// <summary>
        /// Stays 0xff until a reply is parsed.
        /// </summary>
        private byte freqRangeIndex = 0xff;

        public byte FreqRangeIndex
        {
            get { return freqRangeIndex; }
            set { freqRangeIndex = value; }
        }
        public MsgBaseGetFreqRange()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x04;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        public override void ackUnpack()
        {
            // Only a body of exactly one byte is accepted; anything else leaves the index and
            // RtCode unchanged.
            if (cData != null && cData.Length == 1)
            {

                freqRangeIndex = cData[0];
                RtCode = 0x00;
            }
        }
    }
}
