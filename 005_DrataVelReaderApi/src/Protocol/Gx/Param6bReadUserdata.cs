/*
 * Holds a start byte and a length byte and converts them to and from a 2-byte array.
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
    public class Param6bReadUserdata : Parameter
    {
        private byte start;
        private byte len;

        public Param6bReadUserdata()
        {
        }

        /// <summary>
        /// Reads the first two bytes when at least two are given and ignores any further bytes.
        /// Null or shorter input leaves both fields at 0.
        /// </summary>
        public Param6bReadUserdata(byte[] data)
        {
            if ((data != null) && (data.Length >= 2))
            {
                this.start = data[0];
                this.len = data[1];
            }
        }

        public override byte[] toBytes()
        {
            // Always returns two bytes, start first, so passing this output back to the
            // constructor restores both fields.
            return new byte[] { this.start, this.len };
        }

        public byte Start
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
