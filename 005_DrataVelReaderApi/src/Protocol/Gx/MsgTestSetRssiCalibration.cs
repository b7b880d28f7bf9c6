/*
 * Sends the signed 16-bit StandardValue as msgId 8 with mt_8_11 "0101", and reads back a one-byte
 * status. The payload is always 2 bytes, and only a 1-byte reply is parsed.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestSetRssiCalibration : Message
    {
        private short standardValue;
        public short StandardValue
        {
            get { return standardValue; }
            set { standardValue = value; }
        }

        public MsgTestSetRssiCalibration()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 8
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            // The value is sign-extended to int, and the mask keeps its low 16 bits, so negative
            // numbers fit the field in two's complement. For example, -20 becomes 65516 (0xFFEC)
            // and -1 becomes 0xFFFF.
            Util.ConvertIntToBitArray((uint)(standardValue & 0xffff), 16).CopyTo(barr, index);
            index += 16;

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
                { 0x01, "Other error." }
            };

            // Any other reply length leaves RtCode and RtMsg as they were.
            if (cData != null && cData.Length == 1)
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
