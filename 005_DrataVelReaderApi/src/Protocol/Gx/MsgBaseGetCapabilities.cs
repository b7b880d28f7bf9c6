/*
 * Builds the capabilities request, which has an empty body, and parses the reply into power
 * limits, antenna count and lists of supported frequency and protocol codes. ackUnpack reads the
 * reply body from cData, so it must be stored there first, for example through ackUnpack(byte[]).
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    ///  硬件回应消息
    /// </summary>
    public class MsgBaseGetCapabilities : Message
    {
        private byte maxPower;

        public byte MaxPower
        {
            get { return maxPower; }
            set { maxPower = value; }
        }
        private byte minPower;

        public byte MinPower
        {
            get { return minPower; }
            set { minPower = value; }
        }
        private byte antennaCount;

        public byte AntennaCount
        {
            get { return antennaCount; }
            set { antennaCount = value; }
        }
        private List<byte> frequencyArray;

        public List<byte> FrequencyArray
        {
            get { return frequencyArray; }
            set { frequencyArray = value; }
        }
        private List<byte> protocolArray;

        public List<byte> ProtocolArray
        {
            get { return protocolArray; }
            set { protocolArray = value; }
        }


        public MsgBaseGetCapabilities()
        {
            try
            {

                // Sets the type bits mt_8_11 to "0010" and id 0x00; m stays 0, so no body is sent.
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x00;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        public override void ackUnpack()
        {
            // At least 7 bytes are needed: three single-byte fields and two 16-bit counts; shorter
            // bodies leave every field and RtCode unchanged.
            if (cData != null && cData.Length > 6)
            {
                int i = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(cData);

                minPower = (byte)Util.CalculateVal(ref ba, ref i, 8);
                maxPower = (byte)Util.CalculateVal(ref ba, ref i, 8);
                antennaCount = (byte)Util.CalculateVal(ref ba, ref i, 8);
                // Each list is a 16-bit count followed by that many one-byte codes; e.g. a count
                // of 3 consumes the next 3 bytes.
                int freqLen = (int)Util.CalculateVal(ref ba, ref i, 16);
                // Lists are created only when null and are then appended to, so parsing a second
                // reply into the same object adds to the earlier entries.
                if (null == frequencyArray)
                {
                    frequencyArray = new List<byte>();
                }
                for (int index = 0; index < freqLen; index++)
                {
                    frequencyArray.Add((byte)Util.CalculateVal(ref ba, ref i, 8));
                }
                int protocolLen = (int)Util.CalculateVal(ref ba, ref i, 16);
                if (null == protocolArray)
                {
                    protocolArray = new List<byte>();
                }
                for (int index = 0; index < protocolLen; index++)
                {
                    protocolArray.Add((byte)Util.CalculateVal(ref ba, ref i, 8));
                }

                // Success is recorded only after a full parse; RtMsg keeps its default text.
                this.RtCode = 0x00;
            }
        }
    }
}
