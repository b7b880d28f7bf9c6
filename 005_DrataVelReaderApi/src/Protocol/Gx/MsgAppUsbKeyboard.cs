/*
 * Builds a request whose payload depends on RwType and decodes the reply into a status and,
 * optionally, an on/off value. pack always sends RwType. When RwType is 1, it appends a constant 1
 * and OnOff. ackUnpack sets RtCode and RtMsg from the first reply byte. When at least three bytes
 * arrive, it copies the third into OnOff, overwriting whatever the caller set before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppUsbKeyboard : Message
    {
        private byte rwType;
        private byte onOff;

        public byte RwType { get => rwType; set => rwType = value; }
        /// <summary>
        /// On/off byte
        /// </summary>
        public byte OnOff { get => onOff; set => onOff = value; }

        /// <summary>
        /// Sets the header to mt_8_11 3 and msgId 0x2b.
        /// </summary>
        public MsgAppUsbKeyboard()
        {
            msgType = new MsgType();
            msgType.mt_8_11 = 3;
            msgType.msgId = 0x2b;
            ag = 0;
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];
            int bitPos = 0;

            BitArray sD = Util.ConvertIntToBitArray(rwType, 8);
            sD.CopyTo(bitBuffer, bitPos);
            bitPos += 8;

            // Example: RwType 1 with OnOff 1 packs 24 bits (RwType, 1, OnOff). RwType 0 packs 8
            // bits, so cData and ag are 1.
            if (1 == rwType)
            {
                sD = Util.ConvertIntToBitArray(1, 8);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 8;
                sD = Util.ConvertIntToBitArray(onOff, 8);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 8;
            }

            // Trims the scratch buffer to bitPos bits before conversion, so no trailing zero bytes
            // are sent.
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
            // An empty or null reply leaves every field untouched. Codes outside 0 and 1 set
            // RtCode without a message.
            if (cData != null && cData.Length > 0)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // Bit reading starts at 8 to skip the status byte. The first CalculateVal call
                // consumes the second byte and discards it, and the second call reads the third
                // byte into onOff.
                if (cData.Length >= 3)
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
