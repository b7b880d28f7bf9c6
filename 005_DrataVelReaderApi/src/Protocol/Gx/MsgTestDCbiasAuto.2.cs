/*
 * Defines test message id 0x06, which has no request fields: pack is empty and leaves cData as it
 * was. ackUnpack reads a reply of exactly one byte into RtCode and looks up codes 0 and 1 for
 * RtMsg.
 */
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDCbiasAuto : Message
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgTestDCbiasAuto()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                // Shares the 906 argument with the other test messages; any exception here is
                // swallowed.
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(906);
                msgType.msgId = 0x06;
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
                    {0,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
                {1,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3188)},

                };

            // Other reply lengths are ignored. A code outside 0 and 1 sets RtCode without touching
            // RtMsg.
            if (cData != null && cData.Length == 1)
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
