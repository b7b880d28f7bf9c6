/*
 * Converts a GPO index, a mode and a 16-bit keep time to and from a fixed 4-byte layout, in that
 * order. The constructor and toBytes mirror each other.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;


#pragma warning disable SA1300
    #pragma warning disable SA1649
    #pragma warning disable SA1407
    #pragma warning disable SA1402
    #pragma warning disable SA1600
    [Serializable]
    public class ParamEasCusAction : Parameter
    {
        private byte gpoIndex;
        private byte mode;
        /// <summary>
        /// Written as two bytes, so it ranges from 0 to 65535.
        /// </summary>
        private ushort keepTime;

        public ParamEasCusAction()
        {
        }

        /// <summary>
        /// Reads byte 0 as the GPO index, byte 1 as the mode and bytes 2 and 3 as keepTime, so the
        /// input needs at least 4 bytes to fill all three fields.
        /// </summary>
        public ParamEasCusAction(byte[] data)
        {
            int startIndex = 0;
            BitArray d = Util.ConvertByteArrayToBitArray(data);
            this.gpoIndex = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            this.mode = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            this.keepTime = (ushort) Util.CalculateVal(ref d, ref startIndex, 0x10);
        }

        public override byte[] toBytes()
        {
            // Output is always 4 bytes whatever the field values; for example, gpoIndex 1, mode 2
            // and keepTime 300 give 1, 2, then the two bytes of 300.
            bool[] destinationArray = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            Util.ConvertIntToBitArray((uint) this.gpoIndex, 8).CopyTo(destinationArray, index);
            index += 8;
            Util.ConvertIntToBitArray((uint) this.mode, 8).CopyTo(destinationArray, index);
            index += 8;
            Util.ConvertIntToBitArray((uint) this.keepTime, 0x10).CopyTo(destinationArray, index);
            index += 0x10;
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            return Util.ConvertBitArrayToByteArray(values);
        }

        public byte GpoIndex
        {
            get
            {
                return this.gpoIndex;
            }
            set
            {
                this.gpoIndex = value;
            }
        }

        public byte Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        public ushort KeepTime
        {
            get
            {
                return this.keepTime;
            }
            set
            {
                this.keepTime = value;
            }
        }
    }
}
