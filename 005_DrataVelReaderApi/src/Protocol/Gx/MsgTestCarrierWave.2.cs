/*
 * Carries test message id 0x00 with a 32-bit antenna value and an 8-bit freqCursor, and reads back
 * a one-byte status. pack lays out antennaNum and then freqCursor, giving a 5-byte cData.
 * ackUnpack maps the single reply byte to RtCode and, for codes 0 to 4, to RtMsg. Set both
 * properties before calling pack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestCarrierWave : Message
    {


        /// <summary>
        /// Packed as a full 32-bit field, while freqCursor takes only 8 bits.
        /// </summary>
        private uint antennaNum;
        private byte freqCursor;

        public uint AntennaNum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return antennaNum;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                antennaNum = value;
            }
        }
        public byte FreqCursor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return freqCursor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                freqCursor = value;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgTestCarrierWave()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                // Uses the same mt_8_11 argument, 906, as the other test messages, which differ
                // only by msgId. Any exception here is swallowed.
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(906);
                msgType.msgId = 0x00;
                ag= 0;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void pack()
        {
            // Scratch bits sized for the largest payload; only the first loc bits survive. loc
            // ends at 32 + 8 = 40, so cData is 5 bytes.
            bool[] buffObj = new bool[Message.BUFFER_SIZE * 8];
            int loc = 0;
            BitArray ba = null;

            //antennaNum
            ba = Util.ConvertIntToBitArray(antennaNum, 32);
            ba.CopyTo(buffObj, loc);
            loc += 32;

            //freqCursor
            ba = Util.ConvertIntToBitArray(freqCursor, 8);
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
            // Five codes, 0 to 4, carry messages. The table is rebuilt on every ackUnpack call.
            Dictionary<byte, string> ErrorTable = new Dictionary<byte, string>()
                {
                    {0,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
                   {1,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2498)},
                   {2,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(4506)},
                   {3,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(4894)},
                   {4,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3050)},
                };

            // Only a reply of exactly one byte is read; any other length leaves RtCode and RtMsg
            // untouched. Unknown codes update RtCode alone.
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
