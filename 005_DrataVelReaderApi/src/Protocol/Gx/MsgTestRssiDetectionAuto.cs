/*
 * Sends AntennaNum, FreqStart, FreqEnd and Mode as msgId 10 with mt_8_11 "0101", and reads back
 * only a status. pack writes the four fields in that order into a payload that is always the same
 * size. ackUnpack sets RtCode and RtMsg from the first reply byte and ignores the rest.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestRssiDetectionAuto : Message
    {
        private uint antennaNum;
        public uint AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }

        private ushort freqStart;
        public ushort FreqStart
        {
            get { return freqStart; }
            set { freqStart = value; }
        }

        private ushort freqEnd;
        public ushort FreqEnd
        {
            get { return freqEnd; }
            set { freqEnd = value; }
        }

        private byte mode;
        public byte Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public MsgTestRssiDetectionAuto()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 10
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// The fields are 32, 16, 16 and 8 bits long, so cData is 4 + 2 + 2 + 1 = 9 bytes.
        /// FreqStart and FreqEnd are sent as given, with no check on their order.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(barr, index);
            index += 32;

            Util.ConvertIntToBitArray(freqStart, 16).CopyTo(barr, index);
            index += 16;

            Util.ConvertIntToBitArray(freqEnd, 16).CopyTo(barr, index);
            index += 16;

            Util.ConvertIntToBitArray(mode, 8).CopyTo(barr, index);
            index += 8;

            bool[] dest = new bool[index];
            System.Array.Copy(barr, 0, dest, 0, index);
            cData = Util.ConvertBitArrayToByteArray(dest);
            len = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> dic = new Dictionary<byte, string>()
            {
                { 0x00, "Success." },
                { 0x01, "Frequency parameter reader is not supported." },
                { 0x02, "Port parameter reader is not supported." },
                { 0x03, "Lock failure." },
                { 0x04, "Other error." }
            };

            // Only byte 0 is used and any further reply bytes are not parsed. An empty or null
            // reply leaves RtCode and RtMsg untouched.
            if (cData != null && cData.Length >= 1)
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
