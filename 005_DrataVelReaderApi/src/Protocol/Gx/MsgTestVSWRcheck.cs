/*
 * Reads two byte values, PreValue and SufValue, from the device's reply to msgId 5 with mt_8_11
 * "0101". pack writes nothing, so the request carries no payload of its own. ackUnpack takes the
 * first two reply bytes in order.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestVSWRcheck : Message
    {
        private byte preValue;
        public byte PreValue
        {
            get { return preValue; }
            set { preValue = value; }
        }

        private byte sufValue;
        public byte SufValue
        {
            get { return sufValue; }
            set { sufValue = value; }
        }

        public MsgTestVSWRcheck()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 5
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
        }

        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                int index = 0;
                BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                preValue = (byte)Util.CalculateVal(ref barr, ref index, 8);
                sufValue = (byte)Util.CalculateVal(ref barr, ref index, 8);

                // This reply has no status byte, so any non-empty reply sets RtCode to success.
                RtCode = 0x00;
            }
        }
    }
}
