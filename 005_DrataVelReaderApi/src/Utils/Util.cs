using System;
using System.Collections;
using System.Text;

namespace DrataVel.Reader.Api.Utils
{
    /// <summary>
    /// Bit and byte helpers for packing and unpacking frames. Every conversion is MSB-first and
    /// big-endian: bit 0 of a bit array is the top bit of the first byte. (new BitArray(byte[])
    /// is LSB-first, so it is not used here.)
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Bits in one byte.
        /// </summary>
        public const int BYTEBITS = 8;

        /// <summary>
        /// The low `bits` bits of v, top bit first. For example, 5 in 8 bits gives 00000101.
        /// </summary>
        public static BitArray ConvertIntToBitArray(long v, int bits)
        {
            BitArray ret = new BitArray(bits);
            for (int i = 0; i < bits; i++)
            {
                ret[i] = ((v >> (bits - 1 - i)) & 1) == 1;
            }
            return ret;
        }

        /// <summary>
        /// Reads `bits` bits from bitPos as an unsigned big-endian value and moves bitPos past them.
        /// </summary>
        public static ulong CalculateVal(ref BitArray data, ref int bitPos, int bits)
        {
            ulong ret = 0;
            for (int i = 0; i < bits; i++)
            {
                ret = (ret << 1) | (data[bitPos] ? 1UL : 0UL);
                bitPos++;
            }
            return ret;
        }

        public static BitArray ConvertByteArrayToBitArray(byte[] data)
        {
            BitArray ret = new BitArray(data.Length * BYTEBITS);
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = 0; j < BYTEBITS; j++)
                {
                    ret[i * BYTEBITS + j] = ((data[i] >> (BYTEBITS - 1 - j)) & 1) == 1;
                }
            }
            return ret;
        }

        public static BitArray ConvertByteToBitArray(byte data)
        {
            return ConvertByteArrayToBitArray(new byte[] { data });
        }

        /// <summary>
        /// Packs bits top bit first. A length that is not a multiple of 8 leaves the last byte
        /// filled with zeros at its low end.
        /// </summary>
        public static byte[] ConvertBitArrayToByteArray(bool[] bits)
        {
            byte[] ret = new byte[(bits.Length + BYTEBITS - 1) / BYTEBITS];
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                {
                    ret[i / BYTEBITS] |= (byte)(0x80 >> (i % BYTEBITS));
                }
            }
            return ret;
        }

        /// <summary>
        /// Upper-case hex with no separators, e.g. { 0x43, 0x21 } gives "4321". Null gives "".
        /// </summary>
        public static string ConvertByteArrayToHexString(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// "4321" gives { 0x43, 0x21 }. An odd length is padded with a leading 0.
        /// </summary>
        public static byte[] ConvertHexStringToByteArray(string hex)
        {
            if (hex == null)
            {
                return null;
            }
            if (hex.Length % 2 != 0)
            {
                hex = "0" + hex;
            }
            byte[] ret = new byte[hex.Length / 2];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return ret;
        }

        public static string BytesToHexString(this byte[] data)
        {
            return ConvertByteArrayToHexString(data);
        }

        /// <summary>
        /// XORs every byte of data with key, in place.
        /// </summary>
        public static void Xor(byte[] data, byte key)
        {
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= key;
            }
        }
    }
}
