/*
 * Sets which network adapter the reader prefers for internet access. pack sends AdpIndex as a
 * single byte, so ag is 1. ackUnpack reads a one-byte status and maps SUCCESS and FAILED to text
 * in RtMsg.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 
    /// 消息：设置因特网接口的优先级
    /// 
    /// </summary>
    public class MsgAppInternetTop : Message
    {
        /// <summary>
        /// 参数为Adapter 的可用编号
        /// </summary>
        public byte AdpIndex { get; set; }

        public MsgAppInternetTop()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppInternetTop;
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
            // BUFFER_SIZE * 8 bits is far more than the 8 needed, and only the first pos bits are
            // kept when copied below.
            bool[] tmpBuff = new bool[Message.BUFFER_SIZE * 8];
            int pos = 0;

            //adapter 
            BitArray bArray = Util.ConvertIntToBitArray(AdpIndex, 8);
            bArray.CopyTo(tmpBuff, pos);
            pos = pos + 8;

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
            // The lookup table is rebuilt on each call. Codes outside it still set RtCode but
            // leave RtMsg unchanged.
            System.Collections.Generic.Dictionary<Byte, String> dic = new System.Collections.Generic.Dictionary<Byte, String>();
            dic.Add((byte)COMMON.SUCCESS, "Success");
            dic.Add((byte)COMMON.FAILED, "Failed");
            // A reply that is not exactly one byte long is ignored, so RtCode keeps its previous
            // value.
            if ((null != cData) && (cData.Length == 1))
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                    RtMsg = dic[RtCode];
            }
        }
    }
}
