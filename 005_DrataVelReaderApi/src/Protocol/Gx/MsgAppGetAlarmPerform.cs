/*
 * Requests the alarm output settings, sending no payload, and reads them from the reply. ackUnpack
 * reads an 8-bit GPO index and then a 16-bit keep time, three bytes in all, and sets RtCode to
 * 0x00.
 */
using System.Collections;

// »ñÈ¡¾¯Ê¾Æ÷ÄÚÈÝ
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetAlarmPerform : Message
    {
        private byte gpoIndex;
        private ushort keepTime;

        public byte GpoIndex
        {
            get { return gpoIndex; }
            set { gpoIndex = value; }
        }


        public ushort KeepTime
        {
            get { return keepTime; }
            set { keepTime = value; }
        }

        public MsgAppGetAlarmPerform()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 36;//0x24;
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
            // Any non-empty reply is parsed and marks RtCode 0x00. GpoIndex comes from the first
            // byte, and KeepTime from the 16 bits that follow it.
            if (cData != null && cData.Length != 0)
            {
                int currentPos = 0;
                BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                gpoIndex = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                keepTime = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                RtCode = 0x00;
            }
        }
    }
}
