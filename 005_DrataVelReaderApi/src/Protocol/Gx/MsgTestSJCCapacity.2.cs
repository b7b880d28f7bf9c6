/*
 * Requests test message id 0x17, which has no request fields, and decodes three unsigned byte
 * readings from the reply: ValueI, ValueQ and ValueS. pack is empty. ackUnpack reads the three
 * values in that order from consecutive 8-bit slots of cData and sets RtCode to 0. Read the three
 * properties only after ackUnpack has run on a non-empty reply.
 */
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestSJCCapacity : Message
    {


        /// <summary>
        /// These start at 0 and change only through ackUnpack or the setters; a null or empty reply
        /// leaves them as they were.
        /// </summary>
        private byte valueI;
        private byte valueQ;
        private byte valueS;

        public byte ValueI
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return valueI;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                valueI = value;
            }
        }

        public byte ValueQ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return valueQ;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                valueQ = value;
            }
        }
        public byte ValueS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return valueS;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                valueS = value;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgTestSJCCapacity()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(906);
                msgType.msgId = 0x17;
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
            //array                   type    descript
            //TMP_I                   U8      1 byte
            //TMP_Q                   U8      1 byte
            //TMP_S                   U8      1 byte
            if (cData != null && cData.Length > 0)
            {
                // loc starts at bit 0 and is passed by reference, so the three reads take bits
                // 0–7, 8–15 and 16–23, that is, bytes 0, 1 and 2 of cData. The guard checks only
                // that the reply is non-empty.
                int loc = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(cData);

                //valueI
                valueI = (byte)(ulong)Util.CalculateVal(ref ba, ref loc, 8);


                //valueQ
                valueQ = (byte)(ulong)Util.CalculateVal(ref ba, ref loc, 8);

                //valueS
                valueS = (byte)(ulong)Util.CalculateVal(ref ba, ref loc, 8);
               

                // The reply carries no status byte, so any non-empty reply counts as success.
                // RtCode is not touched when the reply is null or empty.
                RtCode = 0;
            }
        }

    }
}
