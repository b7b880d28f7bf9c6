/*
 * Decodes a report carrying raw bytes: a one-byte Index, a 16-bit length, then that many bytes
 * copied into TransportData. ackUnpack sets RtCode to 0 after a non-empty payload; a null or empty
 * one changes nothing.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class LogAppNTransport:Message
    {
        public byte Index
        {
            get { return this.index; }
            set { this.index = value; }
        }

        public byte[] TransportData
        {
            get { return this.transportData; }
            set { this.transportData = value; }
        }

        private byte index;
        private byte[] transportData;

        public LogAppNTransport()
        {
        }

        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                Index = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                var transDataLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                // A new array is made on every decode, so a zero length leaves TransportData as an
                // empty array, not null.
                TransportData = new byte[transDataLen];
                if (transDataLen > 0)
                {
                    Array.Copy(cData, offset / 8, TransportData, 0, transDataLen);
                    offset = offset + 8 * transDataLen;
                }
                RtCode = 0;
            }
        }
    }
}
