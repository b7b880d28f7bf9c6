/*
 * Serializes an access request as a type byte, a 32-bit interval, then the bytes of a nested
 * Parameter. The nested bytes are appended as they are, with no tag or length.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;

    [Serializable]
    public class ParamEpcAccess : Parameter
    {
        private byte type;
        private uint interval;
        /// <summary>
        /// Can be any Parameter; its toBytes output follows the interval.
        /// </summary>
        private Parameter action;

        public ParamEpcAccess()
        {
        }

        public override byte[] toBytes()
        {
            int startIndex = 0;
            bool[] destinationArray = new bool[0x2001];
            Util.ConvertIntToBitArray((uint) this.type, 8).CopyTo(destinationArray, startIndex);
            startIndex += 8;
            Util.ConvertIntToBitArray(this.interval, 0x20).CopyTo(destinationArray, startIndex);
            startIndex += 0x20;
            // Without an action the result is 5 bytes; with a ParamEpcAccessRead action, which
            // yields 4 bytes, it is 9. The 0x2001-bit scratch array holds 1024 whole bytes, so the
            // action can contribute up to 1019 of them.
            if (this.action != null)
            {
                byte[] array = this.action.toBytes();
                Util.ConvertByteArrayToBitArray(array).CopyTo(destinationArray, startIndex);
                startIndex += 8 * array.Length;
            }
            bool[] values = new bool[startIndex];
            Array.Copy(destinationArray, 0, values, 0, startIndex);
            return Util.ConvertBitArrayToByteArray(values);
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


        public uint Interval
        {
            get
            {
                return this.interval;
            }
            set
            {
                this.interval = value;
            }
        }

        public Parameter Action
        {
            get
            {
                return this.action;
            }
            set
            {
                this.action = value;
            }
        }
    }
}
