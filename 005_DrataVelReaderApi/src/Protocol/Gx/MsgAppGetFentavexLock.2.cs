/*
 * Builds request message id 0x81, which defines no fields of its own to send, and decodes the
 * reply into a map of up to twelve lock states keyed 1 to 12. The constructor fixes the message
 * type. ackUnpack then reads one byte per lock from cData into DicLockState and reports success
 * through RtCode.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetFentavexLock : Message
    {
        /// <summary>
        /// Null until a non-empty reply is unpacked; each unpack replaces it with a fresh
        /// dictionary rather than adding to the old one.
        /// </summary>
        private Dictionary<int, byte> dicLockState;
        /// <summary>
        /// 锁状态集合
        /// </summary>
        public Dictionary<int, byte> DicLockState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return dicLockState;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                dicLockState = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgAppGetFentavexLock()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(868);
                msgType.msgId = 0x81;
                ag = 0;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ackUnpack()
        {
            if (cData != null && cData.Length > 0)
            {
                int loc = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(cData);
                dicLockState = new Dictionary<int, byte>();

                // Slot numbers start at 1, and loc advances 8 bits per read. A 5-byte reply fills
                // keys 1 to 5; then loc/8 reaches 5 and the loop stops. Bytes past the twelfth are
                // ignored.
                for (int i = 1; i <= 12; i++)
                {
                    if ((loc / 8) >= cData.Length)
                        break;
                    byte lockState = (byte)(ulong)Util.CalculateVal(ref ba, ref loc, 8);
                    dicLockState.Add(i, lockState);
                }
                // Success is set only for a non-empty reply; a null or empty cData leaves RtCode
                // and DicLockState as they were.
                RtCode = 0;
            }
        }
    }
}
