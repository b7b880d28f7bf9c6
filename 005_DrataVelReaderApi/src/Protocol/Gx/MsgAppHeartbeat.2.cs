/*
 * Exchanges a heartbeat whose payload is one 32-bit value. pack writes the private heartbeat field
 * as 4 bytes, so ag is 4. ackUnpack stores a 4-byte reply back into that same field.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：心跳
    /// </summary>
    public class MsgAppHeartbeat : Message
    {
        /// <summary>
        /// Only a reply sets this field. It starts at 0, so the first request sends zero, and after
        /// each accepted reply the next pack echoes the value received.
        /// </summary>
        private UInt32 heartbeat;

        public MsgAppHeartbeat()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppHeartbeat;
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
            // The buffer is sized for exactly 32 bits rather than BUFFER_SIZE, since the payload
            // never grows.
            bool[] tmpBuff = new bool[4 * 8];
            int pos = 0;

            BitArray baHeartbeat = Util.ConvertIntToBitArray(heartbeat, 4 * 8);
            baHeartbeat.CopyTo(tmpBuff, pos);
            pos = pos + 4 * 8;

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
            // A reply of any other length leaves heartbeat unchanged, and this method never sets
            // RtCode.
            if (null != cData
                && 4 == cData.Length)
            {
                int pos = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(cData);
                heartbeat = (UInt32)Util.CalculateVal(ref ba, ref pos, 32);

            }
        }
    }
}
