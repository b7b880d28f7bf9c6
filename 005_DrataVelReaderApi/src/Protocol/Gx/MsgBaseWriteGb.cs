/*
 * Builds the Gb write command body and turns the reply's first byte into a result code and text.
 * The header matches the EPC write: a 32-bit AntennaEnable, the Area byte, the 16-bit Start and
 * optional length-prefixed data. The tagged parameters differ: tag 1 is the filter, 2 the
 * password, 3 AuthType, 4 IsFmshDispose and 5 KeepCarrier, each sent only when set. Callers set
 * the properties first, pack fills cData and m, and ackUnpack reads cData once the reply is in it.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseWriteGb : Message
    {
        #region Private Variables

        private UInt32 antennaEnable;
        private byte area;
        private ushort start;
        private String hexWriteData;
        private byte[] bwriteData;
        /// <summary>
        /// Null leaves out the tag 1 section. When set, its toBytes output is sent with a 16-bit
        /// byte count.
        /// </summary>
        private ParamEpcFilter filter;
        /// <summary>
        /// Kept as a string. pack converts it to bytes and sends them after tag 2 without a length
        /// field.
        /// </summary>
        private String hexPassword;

        /// <summary>
        /// 0xFF marks this as unset, so pack sends tag 3 only when the value is something else.
        /// </summary>
        private byte authType = 0xff;
        /// <summary>
        /// Unset at 0xFF. Any other value goes out under tag 4, so the default of 1 described below
        /// is left to the reader.
        /// </summary>
        private byte isFmshDispose = 0xff;
        /// <summary>
        /// Unset at 0xFF. Any other value goes out under tag 5.
        /// </summary>
        private byte keepCarrier = 0xff;
        private byte authId = 0xff;

        #endregion Private Variables

        #region Public Variables

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        public byte Area
        {
            get { return area; }
            set { area = value; }
        }

        public ushort Start
        {
            get { return start; }
            set { start = value; }
        }

        public String HexWriteData
        {
            get { return hexWriteData; }
            // A failed conversion is swallowed here rather than rethrown as in MsgBaseWriteEpc, so
            // BwriteData can keep bytes from an earlier value. A null or empty string also leaves
            // them in place.
            set
            {
                hexWriteData = value;
                try
                {
                    if (!String.IsNullOrEmpty(hexWriteData))
                    {
                        bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        public byte[] BwriteData
        {
            get { return bwriteData; }
            set { bwriteData = value; }
        }

        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public String HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }

        /// <summary>
        /// 鉴权校验密钥类型
        /// 0：认证加密密钥，1：读密钥，未设置为0。
        /// </summary>
        public byte AuthType
        {
            get { return authType; }
            set { authType = value; }
        }

        /// <summary>
        /// 是否失效销毁
        /// 该读写器支持，则下发给标签，若不支持忽略该参数，按照不失效销毁处理
        /// 0：失效销毁，1：不失效销毁，未设置为：1
        /// </summary>
        public byte IsFmshDispose
        {
            get { return isFmshDispose; }
            set { isFmshDispose = value; }
        }

        /// <summary>
        /// 是否保留载波，有的读写器支持
        /// 0-关闭连续波,1-开启连续波(默认为开启)
        /// </summary>
        public byte KeepCarrier
        {
            get
            {
                return this.keepCarrier;
            }
            set
            {
                this.keepCarrier = value;
            }
        }

        #endregion Public Variables

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the Gb write id. m is 0 until pack runs.
        /// </summary>
        public MsgBaseWriteGb()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_WRITE_GB;
                m = 0x00;
            }
            catch (Exception ex)
            {
            }
        }

        public override void pack()
        {
            // Sized from BUFFER_SIZE bytes, so the header, the data and every optional section
            // together must fit within that many bytes.
            bool[] bitBuffer = new bool[8 * BUFFER_SIZE];
            int bitPos = 0;

            // The fixed header is 7 bytes: 4 for AntennaEnable, 1 for Area and 2 for Start.
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 32;
            Util.ConvertIntToBitArray(area, 8).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 8;
            Util.ConvertIntToBitArray(start, 16).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 16;

            // Null or empty data leaves out both the count and the data. Otherwise the count is in
            // bytes, so 4 data bytes add 2 + 4 bytes.
            if (null != bwriteData && bwriteData.Length > 0)
            {
                Util.ConvertIntToBitArray((UInt32)bwriteData.Length, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
                Util.ConvertByteArrayToBitArray(bwriteData).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * bwriteData.Length;
            }

            // Reused for the filter bytes and then the password bytes.
            byte[] filterByte;

            // The filter section is tag 1, a 16-bit byte count, then the bytes. For example, a
            // 6-byte filter adds 9 bytes.
            if (null != filter)
            {
                Util.ConvertIntToBitArray((UInt32)1, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                filterByte = filter.toBytes();
                Util.ConvertIntToBitArray((UInt32)filterByte.Length, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
                Util.ConvertByteArrayToBitArray(filterByte).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * filterByte.Length;
            }

            if (!String.IsNullOrEmpty(hexPassword))
            {
                Util.ConvertIntToBitArray((UInt32)2, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                // A password such as "00000000" yields 4 bytes, so the section adds 1 + 4 bytes
                // with no count.
                filterByte = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(filterByte).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * filterByte.Length;
            }

            // From here on, each set byte parameter adds exactly two bytes, its tag and its value.
            if (0xff != authType)
            {
                Util.ConvertIntToBitArray((UInt32)3, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(authType, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            if (0xff != isFmshDispose)
            {
                Util.ConvertIntToBitArray((UInt32)4, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(isFmshDispose, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            // Tag 5 is the last section. With all three byte parameters set, the tail after the
            // password grows by 6 bytes.
            if (0xff != keepCarrier)
            {
                Util.ConvertIntToBitArray((UInt32)5, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(keepCarrier, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            // Determine the message body length
            bool[] resMsgMod = new bool[bitPos];
            // Only the written bits are kept. For example, the header plus 4 data bytes and
            // KeepCarrier 0 gives 7 + 6 + 2 = 15 bytes, so m becomes 15.
            Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(resMsgMod);
            m = cData.Length;
        }

        /// <summary>
        /// The text table covers codes 0 to 13. Its entries from 9 onward differ from
        /// MsgBaseWriteEpc's, so the same code can mean something else in each command.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dicWriteGbData = new Dictionary<byte, string>() {
                {0, "Success."},
                {1, "Port parameter error."},
                {2, "Filter parameter error."},
                {3, "Write parameter error."},
                {4, "CRC check error."},
                {5, "Underpower error."},
                {6, "Data area overflow."},
                {7, "Data area is locked."},
                {8, "Access password error."},
                {9, "Permission denied."},
                {10, "Identify failure."},
                {11, "Other error."},
                {12, "Label is missing."},
                {13, "Command error."}//操作错误（第二级错误码）
            };

            // Any non-empty reply sets RtCode from its first byte only. Codes outside the table
            // leave RtMsg unchanged.
            if (null != cData && cData.Length > 0)
            {
                RtCode = cData[0];
                if (dicWriteGbData.ContainsKey(RtCode))
                {
                    RtMsg = dicWriteGbData[RtCode];
                }
            }
        }
    }
}
