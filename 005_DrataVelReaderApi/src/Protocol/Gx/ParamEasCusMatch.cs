/*
 * Converts a match rule to and from bytes. The layout is a 5-byte header (an and/or byte, an area
 * byte, a 16-bit start and a length byte) followed by the match data. Parsing keeps the data both
 * as bytes and as a hex string, but toBytes writes only the byte form.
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
    public class ParamEasCusMatch : Parameter
    {
        private byte orAnd;
        private byte area;
        private ushort matchStart;
        private byte matchLen;
        /// <summary>
        /// Starts empty and is filled only by the parsing constructor or the setter; changing it
        /// does not change BMatchData or the output of toBytes.
        /// </summary>
        private string sMatchData = "";
        /// <summary>
        /// Raw match bytes; these, not the hex string, are what toBytes writes.
        /// </summary>
        private byte[] bMatchData;

        public ParamEasCusMatch()
        {
        }

        /// <summary>
        /// Expects at least 5 bytes for the header fields.
        /// </summary>
        public ParamEasCusMatch(byte[] data)
        {
            int startIndex = 0;
            BitArray d = Util.ConvertByteArrayToBitArray(data);
            this.orAnd = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            this.area = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            this.matchStart = (ushort) Util.CalculateVal(ref d, ref startIndex, 0x10);
            this.matchLen = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
            // The match data is everything after the 5-byte header, not matchLen bytes, so a
            // 9-byte input gives 4 data bytes whatever matchLen says. A 5-byte input leaves
            // bMatchData null and sMatchData unchanged.
            if ((startIndex / 8) < data.Length)
            {
                this.bMatchData = new byte[data.Length - 5];
                Array.Copy(data, startIndex / 8, this.bMatchData, 0, this.bMatchData.Length);
                this.sMatchData = Util.ConvertByteArrayToHexString(this.bMatchData);
                startIndex += 8 * this.matchLen;
            }
        }

        public override byte[] toBytes()
        {
            // 0x960 bits is 300 bytes, which is room for the header plus up to 295 data bytes.
            bool[] destinationArray = new bool[0x960];
            int index = 0;
            Util.ConvertIntToBitArray((uint) this.orAnd, 8).CopyTo(destinationArray, index);
            index += 8;
            Util.ConvertIntToBitArray((uint) this.area, 8).CopyTo(destinationArray, index);
            index += 8;
            Util.ConvertIntToBitArray((uint) this.matchStart, 0x10).CopyTo(destinationArray, index);
            index += 0x10;
            // matchLen is written as stored and is not derived from the length of bMatchData.
            Util.ConvertIntToBitArray((uint) this.matchLen, 8).CopyTo(destinationArray, index);
            index += 8;
            // Null or empty match data gives just the 5-byte header.
            if ((this.bMatchData != null) && (((uint) this.bMatchData.Length) != 0))
            {
                Util.ConvertByteArrayToBitArray(this.bMatchData).CopyTo(destinationArray, index);
                index += 8 * this.bMatchData.Length;
            }
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            return Util.ConvertBitArrayToByteArray(values);
        }

        public byte OrAnd
        {
            get
            {
                return this.orAnd;
            }
            set
            {
                this.orAnd = value;
            }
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

        public ushort MatchStart
        {
            get
            {
                return this.matchStart;
            }
            set
            {
                this.matchStart = value;
            }
        }

        public byte MatchLen
        {
            get
            {
                return this.matchLen;
            }
            set
            {
                this.matchLen = value;
            }
        }

        public string SMatchData
        {
            get
            {
                return this.sMatchData;
            }
            set
            {
                this.sMatchData = value;
            }
        }

        public byte[] BMatchData
        {
            get
            {
                return this.bMatchData;
            }
            set
            {
                this.bMatchData = value;
            }
        }
    }
}
