/*
 * Requests an automatic DC bias search with an empty body and reads a one-byte result: 0 for
 * success, 1 for failure.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDCbiasAuto : Message
    {
        public MsgTestDCbiasAuto()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x06;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        /// <summary>
        /// Nothing is packed, so cData and m keep what they held; the constructor sets m to 0.
        /// </summary>
        public override void pack()
        {
 
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Failure." } };
            if (null != cData && cData.Length == 0x01)
            {
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }
            }
        }
        #endregion
    }
}
