/*
 * Defines test message id 0x18, which sends no payload and reads back a one-byte status. pack is
 * empty, so nothing is written to cData for the request. ackUnpack accepts only a reply of exactly
 * one byte and maps codes 0 and 1 to RtMsg.
 */
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestAntAutoPointSearch:Message
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgTestAntAutoPointSearch()
		{
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
		        msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(906);
		        msgType.msgId = 0x18;
                ag= 0;
            }
            catch { }
		}
	
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void pack()
		{
          
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ackUnpack()
        {
            Dictionary<byte, string> ErrorTable = new Dictionary<byte, string>()
                {
                    {0x00,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
                {0x01,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3188)},
                    
                };

            // A null, empty or multi-byte reply changes nothing. Codes other than 0 and 1 set
            // RtCode but keep the previous RtMsg.
            if (cData != null && cData.Length==1)
            {
                this.RtCode = this.cData[0];
                if (ErrorTable.ContainsKey(this.RtCode))
                {
                    this.RtMsg = ErrorTable[this.RtCode];
                }
            }
        }
    }
}
