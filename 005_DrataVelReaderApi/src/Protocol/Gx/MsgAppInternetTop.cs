/*
 * Sends AdpIndex as a one-byte request body and reads back a one-byte result code, which is mapped
 * to RtMsg through a small table. The constructor sets mt_8_11 "0001" and msgId 82.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询应用层互联参数
    /// </summary>
    public class MsgAppInternetTop : Message
    {
        /// <summary>
        /// 自适应互联序号
        /// </summary>
        private byte adpIndex = 0;
        /// <summary>
        /// 自适应互联序号
        /// </summary>
        public byte AdpIndex
        {
            get { return adpIndex; }
            set { adpIndex = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppInternetTop()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 82;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            // AdpIndex is the whole body, so the trimmed array is 8 bits for any value from 0 to
            // 255.
            Util.ConvertIntToBitArray(adpIndex, 8).CopyTo(bits, offset);
            offset += 8;
            bool[] a = new bool[offset];
            Array.Copy(bits, 0, a, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(a);
            this.m = this.cData.Length;
        }
        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // The table is rebuilt on each call. Codes 0 and 1 get a message; any other code is
            // stored in RtCode with RtMsg left as it was.
            Dictionary<byte, String> paramRetCode = new Dictionary<byte, String> { {0, "Success."},
                                                                                  {1, "Other error."},
                                                                                };
            // Replies that are null, empty or longer than one byte are ignored, leaving RtCode and
            // RtMsg unchanged.
            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (paramRetCode.ContainsKey(this.RtCode))
                {
                    this.RtMsg = paramRetCode[this.RtCode];
                }
            }
        }
        #endregion
    }
}
