/*
 * Sends message id 0x80 with a cabinet number, a lock number and a delay, and reads back a
 * one-byte result code. pack writes the three values as consecutive 8-bit fields into cData.
 * ackUnpack turns the reply byte into RtCode and, for known codes, into RtMsg. Set CabinetNo,
 * LockNo and Delay before calling pack, since pack reads the backing fields as they stand.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetFentavexLock : Message
    {

        /// <summary>
        /// Each of these three is held as uint but packed into only 8 bits.
        /// </summary>
        private uint cabinetNo;
        private uint lockNo;
        private uint delay;

        /// <summary>
        /// 柜体编号
        /// </summary>
        public uint CabinetNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return cabinetNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                cabinetNo = value;
            }
        }

        /// <summary>
        /// 锁号
        /// </summary>
        public uint LockNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return lockNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                lockNo = value;
            }
        }

        /// <summary>
        /// 开关延时，如果为0，不操作，否则，代表秒级延时
        /// </summary>
        public uint Delay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return delay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                delay = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgAppSetFentavexLock()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                // msgType must exist before its fields are set. Any exception in this block is
                // caught and dropped, so the constructor does not throw from here.
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(868);
                msgType.msgId = 0x80;
                ag = 0;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void pack()
        {
            // Scratch bit buffer sized for the largest payload; only the first loc bits are kept
            // afterwards. The layout is cabinetNo, lockNo, delay, 8 bits each, so loc ends at 24
            // and cData is 3 bytes.
            bool[] buffObj = new bool[Message.BUFFER_SIZE * 8];
            int loc = 0;

            BitArray ba = null;

            ba = Util.ConvertIntToBitArray(cabinetNo, 8);
            ba.CopyTo(buffObj, loc);
            loc += 8;

            ba = Util.ConvertIntToBitArray(lockNo, 8);
            ba.CopyTo(buffObj, loc);
            loc += 8;

            ba = Util.ConvertIntToBitArray(delay, 8);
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
            // Rebuilt on every call. Codes 0x00 and 0x01 have messages; any other code still lands
            // in RtCode but leaves RtMsg unchanged.
            Dictionary<byte, string> ErrorTable = new Dictionary<byte, string>()
                {
                    {0x00,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
                    {0x01,WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3352)},
                };

            // Only a reply of exactly one byte is read. A null, empty or longer reply leaves
            // RtCode and RtMsg as they were.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (ErrorTable.ContainsKey(RtCode))
                {
                    RtMsg = ErrorTable[RtCode];
                }
            }
        }
    }
}
