/*
 * Requests the network address settings, sending no payload, and turns the reply into three
 * dotted-decimal strings. ackUnpack reads twelve bytes in order: four for IP, four for Mask, four
 * for Gateway. It then sets RtCode to 0x00.
 */
using System.Collections;

// »ñÈ¡ËÄ´«IPÐÅÏ¢
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGet4GIp : Message
    {
        private string iP;// IP addr
        private string mask;// Æå
        private string gateway;// Íø¹Ø

        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }


        public string Mask
        {
            get { return mask; }
            set { mask = value; }
        }

        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }


        public MsgAppGet4GIp()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 80;
                m = 0;
            }
            catch
            {

            }
        }
        public override void pack()
        {



        }
        public override void ackUnpack()
        {
            // An empty or null reply leaves every field and RtCode untouched. Any non-empty reply
            // sets RtCode to 0x00, whatever its length.
            if (cData != null && cData.Length != 0)
            {
                int currentPos = 0;
                BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                iP = ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString();
                mask = ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString();
                gateway = ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString() + "." + ((byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8)).ToString();
                RtCode = 0x00;
            }
        }
    }
}
