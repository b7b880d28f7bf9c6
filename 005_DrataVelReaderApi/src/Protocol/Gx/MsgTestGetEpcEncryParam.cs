/*
 * Requests a 16-bit value from the reader with test message id 0x14 and keeps it in Password. pack
 * adds nothing to cData, so the request carries no parameters of its own, and ackUnpack decodes
 * the first 16 bits of whatever reply ends up in cData.
 */
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 测试功能命令
    /// </summary>
    public class MsgTestGetEpcEncryParam:Message
    {
        ushort password;
        public ushort Password
        {
            get { return password; }
            set { password = value; }
        }
        public MsgTestGetEpcEncryParam()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x14;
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
                // Reads bits 0 through 15 of the reply starting at position 0; any bytes after the
                // first two are never looked at.
                password = (ushort)Util.CalculateVal(ref tmpDataBits, ref position, 16);

                // Success is recorded only when reply bytes exist; a null or empty cData leaves
                // both Password and RtCode as they were.
                this.RtCode = 0;
            }
        }
    }
}
