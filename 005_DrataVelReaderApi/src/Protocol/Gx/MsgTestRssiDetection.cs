/*
 * Asks the device for a signal-strength reading on the antenna and frequency position given, sent
 * as msgId 7 with mt_8_11 "0101". pack writes AntennaNum and FreqCursor into cData. ackUnpack puts
 * the reply status into RtCode and RtMsg and, from a full reply, fills Freq and Rssi.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestRssiDetection : Message
    {
        /// <summary>
        /// Packed as a full 32-bit field and sent as given, with no range check.
        /// </summary>
        private uint antennaNum;
        public uint AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }

        private byte freqCursor;
        public byte FreqCursor
        {
            get { return freqCursor; }
            set { freqCursor = value; }
        }

        private uint freq;
        public uint Freq
        {
            get { return freq; }
            set { freq = value; }
        }

        private byte rssi;
        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }

        public MsgTestRssiDetection()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 7
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// The payload is always 5 bytes: four for AntennaNum, then one for FreqCursor.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(barr, index);
            index += 32;

            Util.ConvertIntToBitArray(freqCursor, 8).CopyTo(barr, index);
            index += 8;

            bool[] dest = new bool[index];
            System.Array.Copy(barr, 0, dest, 0, index);
            cData = Util.ConvertBitArrayToByteArray(dest);
            len = cData.Length;
        }

        public override void ackUnpack()
        {
            // These are the status codes the reply can carry. A code outside 0x00 to 0x04 still
            // sets RtCode but leaves RtMsg as it was.
            Dictionary<byte, string> dic = new Dictionary<byte, string>()
            {
                { 0x00, "Success." },
                { 0x01, "Frequency parameter reader is not supported." },
                { 0x02, "Port parameter reader is not supported." },
                { 0x03, "Lock failure." },
                { 0x04, "Other error." }
            };

            // A null or empty reply changes nothing, so RtCode and RtMsg keep any earlier values.
            if (cData != null && cData.Length >= 1)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }

                // Freq (32 bits) and Rssi (8 bits) are read straight after the status byte
                // whatever the status is, so check RtCode before using them. A full reply is 6
                // bytes; a shorter one leaves Freq and Rssi as they were.
                if (cData.Length >= 6)
                {
                    int index = 8;
                    BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                    freq = (uint)Util.CalculateVal(ref barr, ref index, 32);
                    rssi = (byte)Util.CalculateVal(ref barr, ref index, 8);
                }
            }
        }
    }
}
