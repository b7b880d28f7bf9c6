/*
 * Parses a reply parameter whose first byte is a result code. Any remaining bytes are kept as raw
 * data.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;

    [Serializable]
    public class ParamEpcAccessRT : Parameter
    {
        private byte result;
        private byte[] rtData;

        public ParamEpcAccessRT()
        {
        }

        public ParamEpcAccessRT(byte[] data)
        {
            // Null or empty input leaves Result at 0 and RtData null.
            if ((data != null) && (((uint) data.Length) != 0))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(data);
                this.result = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                // A 1-byte input sets only Result. A 6-byte input gives Result from byte 0 and a
                // 5-byte RtData copied from bytes 1 to 5.
                if ((data.Length - 1) > 0)
                {
                    this.rtData = new byte[data.Length - 1];
                    Array.Copy(data, startIndex / 8, this.rtData, 0, this.rtData.Length);
                    startIndex += 8 * this.rtData.Length;
                }
            }
        }

        public byte Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        public byte[] RtData
        {
            get
            {
                return this.rtData;
            }
            set
            {
                this.rtData = value;
            }
        }
    }
}
