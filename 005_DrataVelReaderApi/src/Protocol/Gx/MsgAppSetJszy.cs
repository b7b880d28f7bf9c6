/*
 * Builds the fixed-layout payload of the command with message id 0x55, and reads its one-byte
 * result. pack writes an on/off byte, then five 16-bit values in declared order, then a
 * length-prefixed ASCII URL. ackUnpack maps the reply code to text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetJszy : Message
    {
        #region property
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        private UInt16 startTime;
        public UInt16 StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private UInt16 overTime;
        public UInt16 OverTime
        {
            get { return overTime; }
            set { overTime = value; }
        }

        private UInt16 stackTime;
        public UInt16 StackTime
        {
            get { return stackTime; }
            set { stackTime = value; }
        }

        private UInt16 minReadCount;
        public UInt16 MinReadCount
        {
            get { return minReadCount; }
            set { minReadCount = value; }
        }

        private UInt16 httpRequestTimeout;
        public UInt16 HttpRequestTimeout
        {
            get { return httpRequestTimeout; }
            set { httpRequestTimeout = value; }
        }

        private string lsUrl;
        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }
        #endregion

        public MsgAppSetJszy()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 0x55;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            // There are 11 fixed bytes (1 + 5 × 2) before the URL length. For a 20-character URL
            // the total is 11 + 2 + 20 = 33 bytes.
            Util.ConvertIntToBitArray(this.onOff, 8).CopyTo(temp, index);
            index += 8;

            Util.ConvertIntToBitArray(this.startTime, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.overTime, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.stackTime, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.minReadCount, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.httpRequestTimeout, 16).CopyTo(temp, index);
            index += 16;

            // LsUrl must not be null before pack, because it is used without a check. An empty
            // string sends a zero length and no bytes.
            Util.ConvertIntToBitArray((uint)this.lsUrl.Length, 16).CopyTo(temp, index);
            index += 16;
            byte[] t = ASCIIEncoding.ASCII.GetBytes(this.lsUrl);
            Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
            index += t.Length * 8;

            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Only codes 0 and 1 get text. Replies longer or shorter than one byte leave RtCode
            // and RtMsg as they were.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
