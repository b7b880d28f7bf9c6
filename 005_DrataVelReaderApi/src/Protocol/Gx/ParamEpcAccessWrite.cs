/*
 * Serializes a write request as an area byte, a 16-bit start index, then the data bytes. There is
 * no length field for the data.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;

#pragma warning disable SA1300
    #pragma warning disable SA1649
    #pragma warning disable SA1407
    #pragma warning disable SA1402
    #pragma warning disable SA1600
    [Serializable]
    public class ParamEpcAccessWrite : Parameter
    {
        private byte area;
        private ushort index;
        /// <summary>
        /// Raw bytes appended after the index; their count is carried only by the overall length of
        /// the array.
        /// </summary>
        private byte[] data;

        public ParamEpcAccessWrite()
        {
        }

        public override byte[] toBytes()
        {
            int startIndex = 0;
            bool[] destinationArray = new bool[0x2001];
            // Area comes first, then the index in two bytes, the same leading layout as
            // ParamEpcAccessRead.
            Util.ConvertIntToBitArray((uint) this.area, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
            Util.ConvertIntToBitArray((uint) this.index, 0x10).CopyTo(destinationArray, startIndex);
            startIndex += 0x10;
            // Null data gives a 3-byte array, and 4 data bytes give 7. The 0x2001-bit scratch
            // array holds 1024 whole bytes, which leaves room for up to 1021 data bytes.
            if (this.data != null)
            {
                Util.ConvertByteArrayToBitArray(this.data).CopyTo(destinationArray, startIndex);
                startIndex += 8 * this.data.Length;
            }
            bool[] values = new bool[startIndex];
            Array.Copy(destinationArray, 0, values, 0, startIndex);
            return Util.ConvertBitArrayToByteArray(values);
        }

        public byte Area
        {
            get
            {
                return this.area;
            }
            set
            {
                this.area = value;
            }
        }

        public ushort Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }
    }
}
