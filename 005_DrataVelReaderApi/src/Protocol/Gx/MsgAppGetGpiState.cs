/*
 * Parses the device's reply listing GPI ports and their current states into a port-to-state
 * dictionary. The request has no parameters, and pack writes nothing. ackUnpack reads the payload
 * as consecutive two-byte pairs and sets RtCode to 0 when the payload is non-empty.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取GPI状态
    /// </summary>
    public class MsgAppGetGpiState : Message
    {
        private Dictionary<byte, byte> dicGpiState = new Dictionary<byte, byte>();

        public Dictionary<byte, byte> DicGpiState
        {
            get { return dicGpiState; }
            set { dicGpiState = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetGpiState()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 10;
                this.m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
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
                // One pair is read per two bytes, so a trailing odd byte is ignored. Example: a
                // 5-byte payload gives 5 / 2 = 2 pairs.
                int v = this.cData.Length / 2;
                for (int i = 0; i < v; i++)
                {
                    byte port = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    byte state = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    // Covers the case where a caller has set DicGpiState to null through the
                    // property.
                    if (dicGpiState == null)
                    {
                        dicGpiState = new Dictionary<byte, byte>();
                    }
                    // Dictionary.Add throws if a port number appears twice in one reply or was
                    // already present from an earlier unpack.
                    dicGpiState.Add(port, state);
                }
                this.RtCode = 0;
            }
        }
    }
}
