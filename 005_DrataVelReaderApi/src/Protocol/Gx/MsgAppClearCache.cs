// Çå¿ÕCACHE±êÇ©
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppClearCache : Message
    {

        public MsgAppClearCache()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 28;
                m = 0;
            }
            catch
            {

            }
        }

        public override void pack()
        {

        }


        /// <summary>
        /// Only a reply of exactly one byte is read, and that byte becomes RtCode. Any other length
        /// leaves RtCode unchanged, and unlike the replies that use a table, no RtMsg text is set.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
            }


        }


    }
}
