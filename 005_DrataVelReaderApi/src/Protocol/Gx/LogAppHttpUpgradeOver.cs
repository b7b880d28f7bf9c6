/*
 * Decodes a one-byte upgrade result report: ackUnpack reads the first byte of cData into UpResult
 * and sets RtCode to 0, while pack sends nothing.
 */
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class LogAppHttpUpgradeOver:Message
    {
        public byte UpResult
        {
            get { return this.upResult; }
            set { this.upResult = value; }
        }

        private byte upResult;

        public LogAppHttpUpgradeOver()
        {
        }

        public override void pack()
        {

        }

        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                // Only the first 8 bits are read; any further payload bytes are ignored, and a
                // null or empty payload leaves UpResult unchanged.
                this.upResult = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                RtCode = 0;
            }
        }
    }
}
