/*
 * Holds a frequency and RSSI pair and maps it to and from a 3-byte form: a 16-bit frequency
 * followed by an 8-bit RSSI.
 */
using System;
using DrataVel.Reader.Api.Utils;

using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Protocol.Gx 
{
    /// <summary>
    /// Rssi参数
    /// </summary>
    [Serializable]
    public class ParamRssiDetection : Parameter
    {
        /// <summary>
        /// 频率
        /// </summary>
        private ushort frequency;
        /// <summary>
        /// Rssi值
        /// </summary>
        private byte rssi;

        /// <summary>
        /// 频率
        /// </summary>
        public ushort Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        /// <summary>
        /// Rssi值
        /// </summary>
        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }


        public ParamRssiDetection() { }

        /// <param name="data"></param>
        public ParamRssiDetection(byte[] data)
        {
            // Null data, or data of 2 bytes or fewer, leaves both fields at 0. With 3 or more
            // bytes, only the first 3 are read.
            if (data == null || data.Length <= 2)
            {
                return;
            }

            int p = 0;
            System.Collections.BitArray bitArray = Util.ConvertByteArrayToBitArray(data);
            frequency = (ushort)Util.CalculateVal(ref bitArray, ref p, 16);
            rssi = (byte)Util.CalculateVal(ref bitArray, ref p, 8);
        }


        public override byte[] toBytes()
        {
            int p = 0;
            // Only the first 24 bits of this buffer are used, so the result is always 3 bytes.
            bool[] bitArray = new bool[8193];
            Util.ConvertIntToBitArray(frequency, 16).CopyTo(bitArray, p);
            p += 16;
            Util.ConvertIntToBitArray(rssi, 8).CopyTo(bitArray, p);
            p += 8;
            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);
            return Util.ConvertBitArrayToByteArray(usedBits);
        }
    }
}
