/*
 * Asks the reader to upgrade over HTTP from the address in LsUrl. pack writes a 16-bit length
 * followed by the URL's ASCII bytes. ackUnpack expects a single status byte and maps SUCCESS and
 * FAILED to text in RtMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：HTTP升级
    /// </summary>
    public class MsgAppHttpUpgrade : Message
    {
        /// <summary>
        /// LsUrl must be set before pack is called, because pack reads its Length, and a null value
        /// makes pack throw.
        /// </summary>
        public string LsUrl { get; set; }

        public MsgAppHttpUpgrade()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppHttpUpgrade;
                ag = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 由数据内容得到字节数组
        /// </summary>
        public override void pack()
        {
            bool[] tmpBuff = new bool[Message.BUFFER_SIZE * 8];
            int pos = 0;

            //1.1 Byte数量
            BitArray ba_ByteCount = Util.ConvertIntToBitArray((UInt32)LsUrl.Length, 16);
            ba_ByteCount.CopyTo(tmpBuff, pos);
            pos = pos + 16;

            //1.2 URL数据
            byte[] byteUrl = Encoding.ASCII.GetBytes(LsUrl);
            BitArray ba_Url = Util.ConvertByteArrayToBitArray(byteUrl);
            ba_Url.CopyTo(tmpBuff, pos);
            pos = pos + byteUrl.Length * 8;

            // 复制到数组
            bool[] buff = new bool[pos];
            Array.Copy(tmpBuff, 0, buff, 0, pos);
            cData = Util.ConvertBitArrayToByteArray(buff);
            ag = cData.Length;
        }

        /// <summary>
        /// 消息解包
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dic = new Dictionary<Byte, string>();
            dic.Add((byte)COMMON.SUCCESS, "Success");
            dic.Add((byte)COMMON.FAILED, "Failed");
            // Only a one-byte reply is read, and other lengths leave RtCode and RtMsg unchanged.
            if (null != cData && cData.Length == 1)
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
