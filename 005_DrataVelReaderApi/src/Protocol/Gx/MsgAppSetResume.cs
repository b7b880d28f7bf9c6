/*
 * Builds the one-byte payload of the command with message id 23, holding OnOff, and reads the
 * one-byte result code.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetResume : Message
    {
        #region property
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        #endregion
        public MsgAppSetResume()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 23;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            // Uses the same bit-buffer steps as the longer messages. The result is always a single
            // byte equal to OnOff, and m becomes 1.
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(this.onOff, 8).CopyTo(temp, index);
            index += 8;

            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Codes other than 0 and 1 leave RtMsg unchanged. A reply that is not exactly one byte
            // is ignored.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
