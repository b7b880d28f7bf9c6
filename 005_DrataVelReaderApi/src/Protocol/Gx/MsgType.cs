/*
 * Holds the four-byte message type header and converts it between fields and bytes. Byte 0 is
 * pType, byte 1 is pVersion, and byte 3 is msgId. Byte 2 is built from the four one-bit strings
 * mt_15 to mt_12 followed by the four-bit string mt_8_11.
 */
using System;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgType
    {
        public byte pType;
        public byte msgId = 0xff;
        public string mt_8_11 = "0000";
        public string mt_12 = "0";
        public string mt_13 = "0";
        public string mt_14 = "0";
        public string mt_15 = "0";
        public byte pVersion = 1;

        public MsgType()
        {
            
        }

        /// <summary>
        /// Byte 2 becomes an 8-character binary string with the high bit first. For example, 0x05
        /// becomes "00000101", which gives mt_8_11 "0101" and "0" for each flag. Any failure,
        /// including the length check, reaches the caller only as "Message type error.".
        /// </summary>
        public MsgType(byte[] data)
        {
            try
            {
                if (4 != data.Length)
                {
                    throw new Exception("Message type length error.");
                }
                msgId = data[3];
                string strB = Convert.ToString(data[2], 2);
                strB = strB.PadLeft(8, '0');

                this.mt_8_11 = strB.Substring(4, 4);
                this.mt_12 = strB.Substring(3, 1);
                this.mt_13 = strB.Substring(2, 1);
                this.mt_14 = strB.Substring(1, 1);
                this.mt_15 = strB.Substring(0, 1);

                pVersion = data[1];
                pType = data[0];
            }
            catch
            {
                throw new Exception("Message type error.");
            }
        }

        /// <summary>
        /// The strings are joined high bit first and parsed as base 2, so mt_8_11 "0101" with all
        /// flags "0" gives 0x05. If a string is not binary or the result is wider than 8 bits, the
        /// parse throws before anything is stored, and an all-zero array is returned.
        /// </summary>
        public byte[] toBytes()
        {
            byte[] ret = new byte[4];

            try
            {
                byte val = Convert.ToByte(mt_15 + mt_14 + mt_13 + mt_12 + mt_8_11, 2);
                ret[3] = msgId;
                ret[2] = val;
                ret[1] = pVersion;
                ret[0] = pType;
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Reads the four bytes from toBytes back as one 32-bit value, using the same bit reader
        /// the message payloads use.
        /// </summary>
        public uint toUint32()
        {
            BitArray tmp = Util.ConvertByteArrayToBitArray(this.toBytes());
            int index = 0;

            return (uint)Util.CalculateVal(ref tmp, ref index, 32);
        }
    }
}
