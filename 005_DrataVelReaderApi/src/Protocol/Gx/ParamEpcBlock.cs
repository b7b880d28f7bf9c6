/*
 * Holds a 16-bit start and an 8-bit length and converts them to and from a 3-byte layout, start
 * first.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;


#pragma warning disable SA1300
    #pragma warning disable SA1649
    #pragma warning disable SA1407
    #pragma warning disable SA1402
    #pragma warning disable SA1600
    [Serializable]
    public class ParamEpcBlock : Parameter
    {
        private ushort start;
        private byte len;

        public ParamEpcBlock()
        {
        }

        /// <summary>
        /// Parsing runs only when data is non-null and its length is not exactly 2; otherwise both
        /// fields stay 0. Bytes 0 and 1 give start and byte 2 gives len, so the input needs at
        /// least 3 bytes.
        /// </summary>
        public ParamEpcBlock(byte[] data)
        {
            if ((data != null) && (((uint) data.Length) != 2))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(data);
                this.start = (ushort)Util.CalculateVal(ref d, ref startIndex, 0x10);
                this.len = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            }
        }

        public override byte[] toBytes()
        {
            int startIndex = 0;
            // The scratch array is trimmed to the 24 bits written, so toBytes always returns 3
            // bytes; for example, start 4 and len 2 give the two bytes of 4, then 2.
            bool[] destinationArray = new bool[0x2001];
            Util.ConvertIntToBitArray((uint) this.start, 0x10).CopyTo(destinationArray, startIndex);
            startIndex += 0x10;
            Util.ConvertIntToBitArray((uint) this.len, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
            bool[] values = new bool[startIndex];
            Array.Copy(destinationArray, 0, values, 0, startIndex);
            return Util.ConvertBitArrayToByteArray(values);
        }

        public ushort Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
            }
        }

        public byte Len
        {
            get
            {
                return this.len;
            }
            set
            {
                this.len = value;
            }
        }
    }
}
