/*
 * Defines the reset request (message id 15), which has no payload fields: ag stays 0 and ackUnpack
 * reads nothing from the reply, so this class never sets RtCode or RtMsg.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppReset : Message
    {
        public MsgAppReset()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;  
            msgType.msgId = 15;
            
            this.ag = 0;
            }
            catch(Exception e)
            {
            }
        }
        
        public override void ackUnpack()
        {
            
        }
        
    }
}
