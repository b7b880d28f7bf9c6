/*
 * Holds the upload settings returned by the device for this feature. The request carries no
 * parameters. ackUnpack reads a switch byte, five 16-bit values in a fixed order (start time, over
 * time, stack time, minimum read count, HTTP timeout), then a 16-bit length and that many ASCII
 * bytes as the upload URL. The layout has no optional fields, so every value is read by position
 * from the start of the payload.
 */
using System;
using System.Text;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取简数载colud
    /// </summary>
    public class MsgAppGetJszy:Message
    {
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

       ushort startTime;

        /// <summary>
        /// whe counting over after start. judge timeout,ms
        /// </summary>
        public ushort StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        ushort overTime;
        /// <summary>
        /// wait over after no tag. judge timeout,ms
        /// </summary>
        public ushort OverTime
        {
            get { return overTime; }
            set { overTime = value; }
        }
        ushort stackTime;
        /// <summary>
        /// a tag only upload once,ms
        /// </summary>
        public ushort StackTime
        {
            get { return stackTime; }
            set { stackTime = value; }
        }
        ushort minReadCount;
        /// <summary>
        /// stop steady
        /// </summary>
        public ushort MinReadCount
        {
            get { return minReadCount; }
            set { minReadCount = value; }
        }
        ushort httpRequestTimeout;
        /// <summary>
        /// urlConn.setConnectTimeout ,ms
        /// </summary>
        public ushort HttpRequestTimeout
        {
            get { return httpRequestTimeout; }
            set { httpRequestTimeout = value; }
        }
        string lsUrl;

        /// <summary>
        /// jszycarrier upload url
        /// </summary>
        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetJszy()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 86;
                this.m = 0;
            }
            catch
            {
                 
            }
        }
        /// <summary>
        /// pack params
        /// </summary>
        public override void pack()
        {
        }

        /// <summary>
        ///  unpack params
        /// </summary>
        public override void ackUnpack()
        {
            if ((this.cData != null) && (this.cData.Length != 0))
            {
                int start = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(this.cData);
                // The fixed part is 1 + 5 × 2 = 11 bytes, so the URL length sits at bytes 11–12.
                onOff = (byte)Util.CalculateVal(ref ba, ref start, 8);
                startTime = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                overTime = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                stackTime = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                minReadCount = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                httpRequestTimeout = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                // Example: a URL length of 20 means the full payload is 11 + 2 + 20 = 33 bytes.
                ushort len = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                byte[] bUrl = new byte[len];
                // A zero length leaves the URL at its previous value, and start is not advanced.
                if (len > 0)
                {
                    Array.Copy(this.cData, start / 8, bUrl, 0, len);
                    lsUrl = Encoding.ASCII.GetString(bUrl);
                    start += len * 8;
                }
                // RtCode is set only after a non-empty payload has been parsed.
                this.RtCode = 0;
            }
        }
    }
}
