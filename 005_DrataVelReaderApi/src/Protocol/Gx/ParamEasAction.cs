/*
 * Converts a 16-bit keep time and four output values to and from bytes. The layout is the keep
 * time followed by optional entries, each an id byte from 1 to 4 and a value byte. The value 0xff
 * marks an output as unset: toBytes leaves that output out, and the parsing constructor leaves an
 * output at 0xff when the data has no entry for it.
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
    #pragma warning disable SA1204
    [Serializable]
    public class ParamEasAction : Parameter
    {
        private ushort keepTime;
        /// <summary>
        /// 0xff is the unset marker for each of the four outputs, so a real value of 0xff cannot be
        /// sent; toBytes treats it as unset.
        /// </summary>
        private byte gpo1 = 0xff;
        private byte gpo2 = 0xff;
        private byte gpo3 = 0xff;
        private byte gpo4 = 0xff;

        public ParamEasAction()
        {
        }

        /// <summary>
        /// Null or empty data leaves keepTime at 0 and all four outputs at 0xff.
        /// </summary>
        public ParamEasAction(byte[] data)
        {
            if ((data != null) && (((uint) data.Length) != 0))
            {
                // Any exception during parsing is caught and dropped. Fields read before it keep
                // their values, and the rest keep their defaults.
                try
                {
                    int startIndex = 0;
                    BitArray d = Util.ConvertByteArrayToBitArray(data);
                    this.keepTime = (ushort) Util.CalculateVal(ref d, ref startIndex, 0x10);
                    // Reads id and value pairs until the bit cursor reaches the end of data. An id
                    // outside 1 to 4 consumes only its own byte, so the following byte is read as
                    // the next id.
                    while ((startIndex / 8) < data.Length)
                    {
                        switch (((byte) Util.CalculateVal(ref d, ref startIndex, 8)))
                        {
                            case 1:
                                this.gpo1 = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                                break;

                            case 2:
                                this.gpo2 = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                                break;

                            case 3:
                                this.gpo3 = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                                break;

                            case 4:
                                this.gpo4 = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                                break;
                        }
                    }
                }
                catch
                {}
            }
        }

        public override byte[] toBytes()
        {
            // The scratch array is trimmed to the bits written, which is at most 10 bytes for this
            // layout.
            bool[] destinationArray = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            Util.ConvertIntToBitArray((uint) this.keepTime, 0x10).CopyTo(destinationArray, index);
            index += 0x10;
            // Entries are written in id order 1 to 4, each only when set. For example, keepTime
            // 500 with only gpo2 = 1 gives 4 bytes: the two keep-time bytes, then 2, then 1. With
            // every output set the result is 10 bytes.
            if (0xff != this.gpo1)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(destinationArray, index);
                index += 8;
                Util.ConvertIntToBitArray((uint) this.gpo1, 8).CopyTo(destinationArray, index);
                index += 8;
            }
            if (0xff != this.gpo2)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(destinationArray, index);
                index += 8;
                Util.ConvertIntToBitArray((uint) this.gpo2, 8).CopyTo(destinationArray, index);
                index += 8;
            }
            if (0xff != this.gpo3)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(destinationArray, index);
                index += 8;
                Util.ConvertIntToBitArray((uint) this.gpo3, 8).CopyTo(destinationArray, index);
                index += 8;
            }
            if (0xff != this.gpo4)
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(destinationArray, index);
                index += 8;
                Util.ConvertIntToBitArray((uint) this.gpo4, 8).CopyTo(destinationArray, index);
                index += 8;
            }
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            return Util.ConvertBitArrayToByteArray(values);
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

        public byte Gpo1
        {
            get
            {
                return this.gpo1;
            }
            set
            {
                this.gpo1 = value;
            }
        }

        public byte Gpo2
        {
            get
            {
                return this.gpo2;
            }
            set
            {
                this.gpo2 = value;
            }
        }

        public byte Gpo3
        {
            get
            {
                return this.gpo3;
            }
            set
            {
                this.gpo3 = value;
            }
        }

        public byte Gpo4
        {
            get
            {
                return this.gpo4;
            }
            set
            {
                this.gpo4 = value;
            }
        }
    }
}
