/*
 * Packs write command message id 0x61 into a bit stream and reads back a one-byte result code. The
 * stream holds the antenna mask, area and start address, then the write data, then optional tagged
 * parameters. Data to write can be given as a hex string through HexWriteData, which fills
 * bwriteData, or as raw bytes through BwriteData; pack reads only bwriteData. AuthType,
 * IsFmshDispose and KeepCarrier use 0xFF to mean "not sent", and the constructor sets that as
 * their default. Call pack after all properties are set; ackUnpack maps the reply byte to RtCode
 * and RtMsg.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseWriteGJb : Message
    {
        private uint antennaEnable;
        private byte area;
        private ushort start;
        /// <summary>
        /// Kept alongside bwriteData. The HexWriteData setter derives bwriteData from this string,
        /// but setting BwriteData does not update it, so the two can differ.
        /// </summary>
        private string hexWriteData;
        private byte[] bwriteData;
        private ParamEpcFilter filter;
        private string hexPassword;
        private byte authType;
        /// <summary>
        /// authType, isFmshDispose and keepCarrier treat 0xFF as absent. pack emits their tagged
        /// field only when the value differs from 0xFF, so 0xFF itself can never be sent.
        /// </summary>
        private byte isFmshDispose;
        private byte keepCarrier;

        public uint AntennaEnable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return antennaEnable;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                antennaEnable = value;
            }
        }

        public byte Area
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return area;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                area = value;
            }
        }

        /// <summary>
        /// Packed as 16 bits, matching the full ushort range 0 to 65535.
        /// </summary>
        public ushort Start
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return start;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                start = value;
            }
        }

        /// <summary>
        /// 16进制数据字符串
        /// </summary>
        public string HexWriteData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return hexWriteData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // The string is stored even when conversion fails. A null or empty value, or a
                // string the converter rejects, leaves bwriteData at its previous content, because
                // the exception is swallowed.
                hexWriteData = value;
                try
                {
                    if (!string.IsNullOrEmpty(hexWriteData))
                        bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
                }
                catch { }
            }
        }

        public byte[] BwriteData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return bwriteData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                bwriteData = value;
            }
        }

        /// <summary>
        /// When non-null, pack sends it as tag 1; null omits it entirely.
        /// </summary>
        public ParamEpcFilter Filter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return filter;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                filter = value;
            }
        }

        /// <summary>
        /// Hex密码
        /// </summary>
        public string HexPassword
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return hexPassword;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                hexPassword = value;
            }
        }

        public byte AuthType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return authType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                authType = value;
            }
        }

        public byte IsFmshDispose
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return isFmshDispose;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                isFmshDispose = value;
            }
        }

        /// <summary>
        /// 写完后是否保持载波
        /// </summary>
        public byte KeepCarrier
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return keepCarrier;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                keepCarrier = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MsgBaseWriteGJb()
        {
            e20QBgXDTsybT5MLli.eFiK9OlD9tF7CF9nxr.zNMGtpOz7s03f();
            // Set before the try block, so the three optional fields default to absent even if
            // message type setup throws.
            authType = 0xFF;
            isFmshDispose = 0xFF;
            keepCarrier = 0xFF;
            try
            {
                // Only msgType is set here; any exception in this block is caught and dropped.
                msgType = new MsgType();
                msgType.mt_8_11 = WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(856);
                msgType.msgId = 0x61;
                ag = 0;
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void pack()
        {
            // Scratch bit buffer of Message.BUFFER_SIZE bytes. If the header, data, filter and
            // password together run past that size, BitArray.CopyTo throws ArgumentException.
            bool[] buffObj = new bool[Message.BUFFER_SIZE * 8];
            int loc = 0;

            BitArray ba = null;

            // Fixed header: a 32-bit antenna mask, an 8-bit area and a 16-bit start, 56 bits in
            // all before any optional part.
            ba = Util.ConvertIntToBitArray(antennaEnable, 32);
            ba.CopyTo(buffObj, loc);
            loc += 32;

            ba = Util.ConvertIntToBitArray(area, 8);
            ba.CopyTo(buffObj, loc);
            loc += 8;

            ba = Util.ConvertIntToBitArray(start, 16);
            ba.CopyTo(buffObj, loc);
            loc += 16;

            // Write data has a 16-bit byte count but no tag byte. With null or empty data nothing
            // is written here, and the stream goes straight to the tagged fields. For example,
            // four bytes give a count of 4 and 32 data bits, so loc goes from 56 to 104.
            if (bwriteData != null && bwriteData.Length > 0)
            {
                ba = Util.ConvertIntToBitArray((uint)bwriteData.Length, 16);
                ba.CopyTo(buffObj, loc);
                loc += 16;

                ba = Util.ConvertByteArrayToBitArray(bwriteData);
                ba.CopyTo(buffObj, loc);
                loc += 8 * bwriteData.Length;
            }

            byte[] ib = null;
            // Tag 1 carries the filter's bytes from toBytes, preceded by a 16-bit length.
            if (filter != null)
            {
                ba = Util.ConvertIntToBitArray(1u, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;
                ib = filter.toBytes();
                ba = Util.ConvertIntToBitArray((uint)ib.Length, 16);
                ba.CopyTo(buffObj, loc);
                loc += 16;

                ba = Util.ConvertByteArrayToBitArray(ib);
                ba.CopyTo(buffObj, loc);
                loc += 8 * ib.Length;
            }

            // Tag 2 places the password bytes right after the tag with no length field, so their
            // count comes from the hex string alone; eight hex digits give four bytes.
            if (!string.IsNullOrEmpty(hexPassword))
            {
                ba = Util.ConvertIntToBitArray(2u, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;

                ib = Util.ConvertHexStringToByteArray(hexPassword);
                ba = Util.ConvertByteArrayToBitArray(ib);
                ba.CopyTo(buffObj, loc);
                loc += 8 * ib.Length;
            }

            // Tags 3, 4 and 5 each add one tag byte and one value byte, always in this fixed
            // order.
            if (authType != 0xFF)
            {
                ba = Util.ConvertIntToBitArray(3u, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;

                ba = Util.ConvertIntToBitArray(authType, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;
            }

            if (isFmshDispose != 0xFF)
            {
                ba = Util.ConvertIntToBitArray(4u, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;

                ba = Util.ConvertIntToBitArray(isFmshDispose, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;
            }

            if (keepCarrier != 0xFF)
            {
                ba = Util.ConvertIntToBitArray(5u, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;

                ba = Util.ConvertIntToBitArray(keepCarrier, 8);
                ba.CopyTo(buffObj, loc);
                loc += 8;
            }


            //数据有效字段的Bit数
            bool[] TempBits = new bool[loc];
            // Trims the buffer to the bits actually used. With only the fixed header and
            // keepCarrier set to 1, loc is 56 + 16 = 72, giving a 9-byte cData.
            Array.Copy(buffObj, 0, TempBits, 0, loc);
            //转换
            cData = Util.ConvertBitArrayToByteArray(TempBits);
            ag = cData.Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ackUnpack()
        {
            // Fourteen codes, 0x00 to 0x0d, have messages; any other code leaves RtMsg unchanged.
            Dictionary<byte, string> ErrorTable = new Dictionary<byte, string>()
        {
            {0x00, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(2478)},
            {0x01, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3478)},
            {0x02, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3524)},
            {0x03, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(4416)},
            {0x04, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3574)},
            {0x05, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3610)},
            {0x06, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3892)},
            {0x07, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3934)},
            {0x08, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3648)},
            {0x09, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3696)},
            {0x0a, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3736)},
            {0x0b, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3050)},
            {0x0c, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3774)},
            {0x0d, WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(3812)},
        };

            // Any non-empty reply is accepted, and only its first byte is read; extra bytes are
            // ignored.
            if (cData != null && cData.Length > 0)
            {
                RtCode = cData[0];
                if (ErrorTable.ContainsKey(RtCode))
                {
                    RtMsg = ErrorTable[RtCode];
                }
            }
        }
    }
}
