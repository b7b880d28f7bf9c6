/*
 * Builds the payload of a command that sets the reader's host name, and reads its one-byte result.
 * pack writes a 16-bit length and then the ASCII bytes of Name; ackUnpack maps the reply code to
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetHostName : Message
    {
        #region property
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        public MsgAppSetHostName()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 0x3d;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            // A null or empty Name sends an empty payload, with no length field at all. For
            // "rdr01" the payload is the length 5 in two bytes and then five ASCII bytes, seven in
            // all. Non-ASCII characters are encoded as '?'.
            if (!String.IsNullOrEmpty(this.name))
            {
                Util.ConvertIntToBitArray((uint)this.name.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.name);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else { }
            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Only codes 0 and 1 get text. A reply of any other length leaves RtCode and RtMsg
            // untouched.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
