/*
 * Builds a request whose payload shape is chosen by SgType and parses the reply into a status and,
 * when present, an on/off value. pack always writes the type byte. Only when SgType is 1 does it
 * add a constant 1 byte and OnOff. ackUnpack maps the first reply byte to RtCode and RtMsg. On
 * longer replies it also overwrites OnOff, so after an exchange the same object holds the value
 * the reply reported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgAppTcpHighSpeed : Message
    {
        private byte sgType;
        private byte onOff;

        public byte SgType { get => sgType; set => sgType = value; }
        /// <summary>
        /// On/off byte
        /// </summary>
        public byte OnOff { get => onOff; set => onOff = value; }

        /// <summary>
        /// Sets the header to mt_8_11 3 and msgId 25.
        /// </summary>
        public MsgAppTcpHighSpeed()
        {
            msgType = new MsgType();
            msgType.mt_8_11 = 3;
            msgType.msgId = 25;
            ag = 0;
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];
            int bitPos = 0;

            BitArray sD = Util.ConvertIntToBitArray(sgType, 8);
            sD.CopyTo(bitBuffer, bitPos);
            bitPos += 8;

            // Example: SgType 1 with OnOff 0 gives 24 bits, three bytes in the order type, 1,
            // OnOff. Any other SgType gives 8 bits, a single byte.
            if (1 == sgType)
            {
                sD = Util.ConvertIntToBitArray(1, 8);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 8;
                sD = Util.ConvertIntToBitArray(onOff, 8);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 8;
            }

            // Copies only the bits actually written out of the BUFFER_SIZE-byte scratch buffer, so
            // cData is as long as the payload.
            bool[] valByte = new bool[bitPos];
            Array.Copy(bitBuffer, 0, valByte, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(valByte);
            ag = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map;

            var o1 = new Dictionary<byte, string>();
            o1.Add(0x00, "Success!");
            o1.Add(0x01, "Failure!");
            map = o1;
            if (cData != null && cData.Length > 0)
            {
                RtCode = cData[0];
                // A code other than 0 or 1 sets RtCode but leaves RtMsg unchanged.
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // A length above 2 means at least three bytes. Reading starts at bit 8, past the
                // status byte. The second byte is read and discarded so that the third byte lands
                // in onOff.
                if (cData.Length > 2)
                {
                    var sD = Util.ConvertByteArrayToBitArray(cData);
                    var iPos = 8;
                    Util.CalculateVal(ref sD, ref iPos, 8);
                    onOff = (byte)Util.CalculateVal(ref sD, ref iPos, 8);
                }
            }
        }
    }
}
