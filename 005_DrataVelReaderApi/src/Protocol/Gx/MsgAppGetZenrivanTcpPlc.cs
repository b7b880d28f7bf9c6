/*
 * Requests a TCP PLC setting, sending no payload, and reads an 8-bit OnOff and a 16-bit
 * ReadTimeout from the reply. Any non-empty reply sets RtCode to 0x00.
 */
using System.Collections;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetZenrivanTcpPlc : Message
    {
        private byte onOff;
        /// <summary>
        /// Starts at 0xFFFF and keeps that value until a non-empty reply overwrites it.
        /// </summary>
        private ushort readTimeout = 0xFFFF;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        public ushort ReadTimeout
        {
            get { return readTimeout; }
            set { readTimeout = value; }
        }

        public MsgAppGetZenrivanTcpPlc()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 72;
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
            if (cData != null && cData.Length != 0)
            {
                int currentPos = 0;
                BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                onOff = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                // OnOff comes from the first byte and ReadTimeout from the 16 bits after it, three
                // bytes in all.
                readTimeout = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                RtCode = 0x00;
            }
        }
    }
}
