/*
 * Sends the 16-bit Password as the whole payload of msgId 0x13 with mt_8_11 "0101", and reads back
 * a one-byte status. pack always puts exactly 2 bytes in cData. ackUnpack uses the reply only when
 * it is exactly 1 byte long.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestSetEpcEncryParam : Message
    {
        private ushort password;
        public ushort Password
        {
            get { return password; }
            set { password = value; }
        }

        public MsgTestSetEpcEncryParam()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x13
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(password, 16).CopyTo(barr, index);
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

            // Longer or empty replies are ignored, so RtCode keeps its earlier value. A status
            // other than 0x00 or 0x01 sets RtCode but no RtMsg.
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
