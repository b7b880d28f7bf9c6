/*
 * Serializes an area byte followed by a type byte into a fixed 2-byte array.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;

    [Serializable]
    public class ParamEpcAccessLock : Parameter
    {
        private byte area;
        private byte type;

        public ParamEpcAccessLock()
        {
        }

        public override byte[] toBytes()
        {
            int startIndex = 0;
            // The scratch array is far larger than the 16 bits written, and only those 16 are
            // kept.
            bool[] destinationArray = new bool[0x2001];
            // Area is written first, then type; for example, area 3 and type 1 give the bytes 3
            // and 1.
            Util.ConvertIntToBitArray((uint) this.area, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
            Util.ConvertIntToBitArray((uint) this.type, 8).CopyTo(destinationArray, startIndex);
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

        public byte Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }
}
