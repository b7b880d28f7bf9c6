/*
 * Asks the device to update over HTTP. pack writes a 16-bit length and the ASCII bytes of LsUrl.
 * When AppVersion has exactly four dot-separated parts, it also writes a tag byte 1 and four
 * version bytes. ackUnpack accepts only a one-byte reply and maps it to RtCode and RtMsg. The
 * constructor sets mt_8_11 "0001" and msgId 84.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// HTTP方式更新加速
    /// </summary>
    public class MsgAppHttpUpgrade : Message
    {
        /// <summary>
        /// 更新地址
        /// </summary>
        private string lsUrl = null;
        /// <summary>
        /// 更新地址
        /// </summary>
        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }
        /// <summary>
        /// 应用程序版本信息
        /// </summary>
        private string appVersion = null;
        /// <summary>
        /// 应用程序版本信息
        /// </summary>
        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppHttpUpgrade()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 84;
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
            // LsUrl must be set before pack runs. Its character count is written as the length,
            // and Encoding.ASCII emits one byte per character (non-ASCII characters become '?'),
            // so the count matches the bytes that follow. A 10-character URL gives length 10, then
            // 10 bytes.
            Util.ConvertIntToBitArray((UInt32)lsUrl.Length, 16).CopyTo(bits, offset);
            offset += 16;
            byte[] temBytes = Encoding.ASCII.GetBytes(lsUrl);
            Util.ConvertByteArrayToBitArray(temBytes).CopyTo(bits, offset);
            offset += temBytes.Length * 8;

            // A null or empty AppVersion, or one that doesn't split into exactly four parts, sends
            // the URL alone.
            if (!string.IsNullOrEmpty(appVersion))
            {
                String[] str = appVersion.Split('.');
                if(str.Length == 4)
                {
                    Util.ConvertIntToBitArray(0x01, 8).CopyTo(bits, offset);
                    offset += 8;
                    for (int i = 0; i < 4; i++)
                    {
                        Util.ConvertIntToBitArray(Byte.Parse(str[i]), 8).CopyTo(bits, offset);
                        offset += 8;
                    }
                }
            }
            
            // With a 10-character URL and a version, offset is 16 + 80 + 8 + 32 = 136 bits, a
            // 17-byte body.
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
            Dictionary<byte, String> paramRetCode = new Dictionary<byte, String> { {0, "Success."},
                                                                                   {1, "version error."},
                                                                                  {2, "other error."},
                                                                                };
            // Only a one-byte reply is read. Codes outside the table set RtCode but keep the
            // previous RtMsg.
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
