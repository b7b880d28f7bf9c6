/*
 * Asks the reader, with test message id 0x09, for the RSSI measurement correction factor and
 * stores it as the signed StandardValue. pack writes no parameters, and ackUnpack decodes the
 * first 16 bits of the reply, so the call order is construct, send, then ackUnpack once cData
 * holds the answer.
 */
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取ＲＳＳＩ测量的校正系数
    /// </summary>
    public class MsgTestGetRssiCalibration:Message
    {
        short standardValue;
        public short StandardValue
        {
            get { return standardValue; }
            set { standardValue = value; }
        }

        public MsgTestGetRssiCalibration()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x09;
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
                int position = 0;
                System.Collections.BitArray tmpDataBits = Util.ConvertByteArrayToBitArray(cData);
                // The short cast treats the 16 bits as signed, so if the read value is 65534
                // StandardValue becomes -2; bytes past the first two are ignored.
                standardValue = (short)Util.CalculateVal(ref tmpDataBits, ref position,16);

                // RtCode is set to 0 only when reply bytes arrived; with a null or empty cData
                // nothing on the object changes.
                this.RtCode = 0;
            }
        }
    }
}
