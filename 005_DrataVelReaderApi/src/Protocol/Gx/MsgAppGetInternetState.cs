/*
 * Reads the device's network connection state from a one-byte reply. The request carries no
 * parameters, so pack writes nothing and m stays 0. ackUnpack takes the first byte as State and
 * sets RtCode to 0.
 */
using System.Collections;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取网络连接状态
    /// </summary>
   public class MsgAppGetInternetState:Message
    {
        private byte state;

        /// <summary>
        /// 网络连接状态
        /// </summary>
        public byte State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetInternetState()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 81;
                this.m = 0;
            }
            catch
            {
                 
            }
        }

        /// <summary>
        /// pack params
        /// </summary>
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
                // Only the first byte is read. Any further bytes in the reply are ignored.
                state = (byte)Util.CalculateVal(ref ba, ref start, 8);
                // An empty reply skips this, so RtCode and State keep their earlier values.
                this.RtCode = 0;
            }
        }
    }
}
