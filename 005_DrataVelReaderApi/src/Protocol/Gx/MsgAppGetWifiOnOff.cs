/*
 * Reads the WIFI switch state. The constructor sets mt_8_11 "0001" and msgId 56. pack leaves cData
 * untouched, and ackUnpack accepts only a one-byte reply.
 */
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询WIFI开关功能
    /// </summary>
    public class MsgAppGetWifiOnOff : Message
    {
        /// <summary>
        /// 开关
        /// </summary>
        private byte onOff = 0;
        /// <summary>
        /// 开关
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGetWifiOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 56;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // A reply that is null, empty or longer than one byte leaves OnOff and RtCode
            // unchanged. The single byte is stored as it is, with no check on its range.
            if (cData != null && cData.Length == 1)
            {
                onOff = cData[0];
                this.RtCode = 0;
            }
        }
        #endregion
    }
}
