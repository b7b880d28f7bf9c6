/*
 * Sends an application-level heartbeat. pack writes the 32-bit param as a four-byte body.
 * ackUnpack accepts only a four-byte reply and stores its value back into param, so the next pack
 * sends the value last received. The constructor sets mt_8_11 "0001" and msgId 18.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 应用层心跳
    /// </summary>
    public class MsgAppHeartbeat : Message
    {
        /// <summary>
        /// 参数
        /// </summary>
        private uint param = 0;
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppHeartbeat()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 18;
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
            // The buffer is exactly 32 bits because param is the whole body, so the trim that
            // follows copies all of it.
            bool[] bits = new bool[32];
            int offset = 0;
            Util.ConvertIntToBitArray(param, 32).CopyTo(bits, offset);
            offset += 32;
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
            // A reply of any other length, null included, leaves param unchanged. This method
            // never assigns RtCode.
            if (cData != null && cData.Length == 4)
            {
                int offset = 0;
                BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                param = (UInt32)Util.CalculateVal(ref dataBits, ref offset, 32);
            }
        }
        #endregion
    }
}
