/*
 * Sends a single baud-rate index byte to the reader and reads the one-byte result. pack fills
 * cData directly instead of going through a bit buffer.
 */
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetSerialParam : Message
    {
        #region property
        /// <summary>
        /// Sent as it is, with no range check in pack. A reply code of 1 is mapped to the "not
        /// supported" text.
        /// </summary>
        private byte baudrateIndex;
        public byte BaudrateIndex
        {
            get { return baudrateIndex; }
            set { baudrateIndex = value; }
        }
        #endregion
        public MsgAppSetSerialParam()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 2;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            this.cData = new byte[1];
            this.cData[0] = this.baudrateIndex;
            this.m = 1;
        }

        public override void ackUnpack()
        {
            // Any code other than 0 or 1 leaves RtMsg unchanged, and a reply that is not one byte
            // is ignored.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "parameter reader is not supported." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
