/*
 * Sends a request with no payload and reads back a one-byte status. The constructor sets the
 * message type fields. ackUnpack copies the reply byte into RtCode and, for 0x00 or 0x01, sets
 * RtMsg to the matching text.
 */
using System.Collections.Generic;

//É¾³ý°×Ãûµ¥
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppDelWhiteList : Message
    {
        public MsgAppDelWhiteList()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 34;//0x22;
                m = 0;
            }
            catch
            {

            }
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtDict = new Dictionary<byte, string>() { 
                                                                                       { 0x00, "Success."}, 
                                                                                       {0x01,"error."}
                                                                                      };
            // A reply of any length other than one byte is ignored, so RtCode and RtMsg keep their
            // old values. A code outside the table still sets RtCode but leaves RtMsg as it was.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (rtDict.ContainsKey(RtCode))
                {
                    RtMsg = rtDict[RtCode];
                }
            }

        }

    }
}
