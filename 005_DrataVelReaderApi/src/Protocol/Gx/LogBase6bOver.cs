/*
 * Decodes the one-byte end reason of a 6B operation into RtCode and, for codes 0x00 to 0x02, an
 * English RtMsg.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 6B指令结束原因
    /// </summary>
    [Serializable]
    public class LogBase6bOver : Message
    {

        /**
         * 构造函数
         */
        public LogBase6bOver()
        {
        }



        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                var reasonDic = new Dictionary<byte, string>() { { 0x00, "Single operation complete." }, { 0x01, "Receive stop instruction." }, { 0x02, "A hardware failure causes an interrupt." } };
                // Only a payload of exactly one byte is decoded; a longer one leaves RtCode and
                // RtMsg untouched, and a code outside the table sets RtCode but leaves RtMsg as it
                // was.
                if (this.cData != null && this.cData.Length == 1)
                {
                    RtCode = cData[0];
                    if (reasonDic.ContainsKey(RtCode))
                    {
                        this.RtMsg = reasonDic[RtCode];
                    }
                }
            }
        }
    }
}
