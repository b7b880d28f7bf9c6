/*
 * Asks for the storage state of the cache, sending no payload, and reports it as a one-byte code.
 * ackUnpack puts the code in RtCode and, for 0x00, 0x01 or 0x02, the matching text in RtMsg.
 */
using System.Collections.Generic;

// »ñÈ¡Cache·þÎñµÄ´æ´¢×´Ì¬
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetCache : Message
    {

        public MsgAppGetCache()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 27;
                m = 0;
            }
            catch
            {

            }
        }

        public override void pack()
        {

        }


        public override void ackUnpack()
        {
            Dictionary<byte, string> rtDict = new Dictionary<byte, string>() { 
                                                                                       { 0x00, "existing."}, 
                                                                                       {0x01,"null."},
                                                                                       {0x02,"over."}
                                                                                      };
            // Here RtCode holds the cache state itself rather than a plain success flag. A reply
            // that is not exactly one byte is ignored, and an unknown code sets RtCode but leaves
            // RtMsg unchanged.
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
