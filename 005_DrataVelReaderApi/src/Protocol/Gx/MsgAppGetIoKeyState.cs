/*
 * Parses the reply listing the external IO boards and their power values into a board-to-power
 * dictionary. The constructor sets the message type with an empty payload length. ackUnpack reads
 * two-byte board/power pairs and sets RtCode to 0 when the payload is non-empty.
 */
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 外部IO关键设备电源状态
    /// </summary>
   public class MsgAppGetIoKeyState:Message
    {
        /// <summary>
        /// Unlike the GPI state dictionary, this starts as null and is created only when the first
        /// pair is parsed.
        /// </summary>
        private Dictionary<byte,byte> ioKeyPower;
        
        /// <summary>
        /// power 0-1 
        /// </summary>
        public Dictionary<byte, byte> IoKeyPower
        {
            get { return ioKeyPower; }
            set { ioKeyPower = value; }
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetIoKeyState()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 79;
                this.m = 0;
            }
            catch
            {
                 
            }
        }

        /// <summary>
        ///  unpack params
        /// </summary>
        public override void ackUnpack()
        {
            if ((this.cData != null) && (this.cData.Length != 0))
            {
                int start = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(this.cData);
                // Pairs are counted as Length / 2. Example: a 1-byte payload gives 0 pairs, so the
                // dictionary stays null while RtCode still becomes 0.
                int v = this.cData.Length / 2;
                for (int i = 0; i < v; i++)
                {
                    byte board = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    byte power = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    if (ioKeyPower == null)
                    {
                        ioKeyPower = new Dictionary<byte, byte>();
                    }
                    // A board number repeated within one reply, or left over from an earlier
                    // unpack, makes Dictionary.Add throw.
                    ioKeyPower.Add(board, power);
                }
                this.RtCode = 0;
            }
        }
    }
}
