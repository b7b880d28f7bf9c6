/*
 * Sends test message id 0x01 with a signed parameter and an option byte, and reads back a one-byte
 * status. pack writes Param as its raw 8-bit pattern and then OptionType, giving a 2-byte cData.
 * ackUnpack takes a reply of exactly one byte and maps codes 0 to 2 to RtMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDCbias : Message
    {
        /// <summary>
        /// Signed, unlike the other fields; pack sends its two's-complement bit pattern.
        /// </summary>
        private sbyte param;
        private byte optionType;

        public sbyte Param
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return param;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                param = value;
            }
        }
        public byte OptionType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return optionType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                optionType = value;
            }
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgTestDCbias()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                // Only msgType is set here; any exception in this block is dropped.
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(906);
                msgType.msgId = 0x01;
                ag= 0;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void pack()
        {
            // The layout is param then optionType, 8 bits each, so loc ends at 16 and cData holds
            // 2 bytes. The (byte) cast keeps the bit pattern of param: -1 is sent as 255 and -128
            // as 128, while 0 to 127 stay as they are.
            bool[] buffObj = new bool[Message.BUFFER_SIZE * 8];
            int loc = 0;

            BitArray ba = null;

            //param
            ba = Util.ConvertIntToBitArray((byte)param, 8);
            ba.CopyTo(buffObj, loc);
            loc += 8;

            //optionType
            ba = Util.ConvertIntToBitArray(optionType, 8);
            ba.CopyTo(buffObj, loc);
            loc += 8;


            //数据有效字段的Bit数
            bool[] TempBits = new bool[loc];
            Array.Copy(buffObj, 0, TempBits, 0, loc);
            //转换
            cData = Util.ConvertBitArrayToByteArray(TempBits);
            ag = cData.Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ackUnpack()
        {
            // Codes 0, 1 and 2 carry messages; any other code sets RtCode only.
            Dictionary<byte, string> ErrorTable = new Dictionary<byte, string>()
                {
                    {0,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
                {1,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2590)},
                {2,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3050)},

                };

            // A null, empty or longer-than-one-byte reply is ignored, leaving the previous RtCode
            // and RtMsg.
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
