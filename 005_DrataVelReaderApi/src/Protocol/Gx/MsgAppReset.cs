using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Reader reset
    /// </summary>
    public class MsgAppReset : Message
    {
        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgAppReset()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                // ackUnpack reads nothing from the reply, so RtCode and RtMsg are never set here.
                msgType.msgId = (byte)0x0f;
                m = 0;

            }
            catch
            {
            }
        }
        /// <summary>
        /// This is ackUnpack.
        /// </summary>
        public override void ackUnpack()
        {
        }
    }
}
