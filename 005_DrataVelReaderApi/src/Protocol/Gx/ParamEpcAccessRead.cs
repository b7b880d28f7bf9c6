/*
 * Serializes a read request as an area byte, a 16-bit start index and a read-length byte, giving a
 * fixed 4-byte array.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;

    [Serializable]
    public class ParamEpcAccessRead : Parameter
    {
        private byte area;
        private ushort index;
        /// <summary>
        /// Sent as one byte, so the largest value is 255.
        /// </summary>
        private byte readLen;

        public ParamEpcAccessRead()
        {
        }

        public override byte[] toBytes()
        {
            int startIndex = 0;
            // The 0x2001-bit scratch array is trimmed to the 32 bits written.
            bool[] destinationArray = new bool[0x2001];
            Util.ConvertIntToBitArray((uint) this.area, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
            Util.ConvertIntToBitArray((uint) this.index, 0x10).CopyTo(destinationArray, startIndex);
            startIndex += 0x10;
            // Fields are written in the order area, index, readLen; for example, area 1, index 2
            // and readLen 6 give four bytes, with index taking the middle two.
            Util.ConvertIntToBitArray((uint) this.readLen, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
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

        public byte ReadLen
        {
            get
            {
                return this.readLen;
            }
            set
            {
                this.readLen = value;
            }
        }
    }
}
