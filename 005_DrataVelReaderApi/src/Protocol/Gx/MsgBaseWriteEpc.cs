/*
 * Builds the EPC write command body from a fixed header plus optional tagged parameters, and maps
 * the reply's first byte to a result code and text. pack writes the 32-bit AntennaEnable, the Area
 * byte and the 16-bit Start, then the data with a 16-bit byte count if there is any. Each optional
 * parameter follows only when it differs from its unset value, in this order: tag 1 filter, 2
 * password, 3 block, 4 keep-carrier, 6 auth type, 7 pre-filter and 8 action type. The two filter
 * objects supply their own bytes through toBytes. Callers set the properties, call pack to fill
 * cData and m, and call ackUnpack once a reply is in cData.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseWriteEpc : Message
    {
        #region Private Variables

        private UInt32 antennaEnable;
        private byte area;
        private ushort start;
        private String hexWriteData;
        private byte[] bwriteData;
        /// <summary>
        /// Null leaves out the tag 7 section.
        /// </summary>
        private ParamEpcFilterPre filterPre = null;
        /// <summary>
        /// Null leaves out the tag 1 section.
        /// </summary>
        private ParamEpcFilter filter = null;
        /// <summary>
        /// Stored as a string and converted to bytes only inside pack. It is sent after tag 2 with
        /// no length field, unlike the filters.
        /// </summary>
        private String hexPassword;

        /// <summary>
        /// 0 is the unset value. Any other value is sent under tag 3.
        /// </summary>
        private byte block;
        /// <summary>
        /// 0xFF is the unset value, so pack skips tag 4 while the field holds it, and 0xFF itself
        /// can never be sent.
        /// </summary>
        private byte keepCarrier = 0xff;
        /// <summary>
        /// Unset at 0xFF. Any other value is sent under tag 6.
        /// </summary>
        private byte authType = 0xff;
        /// <summary>
        /// Unset at 0xFF. Any other value is sent under tag 8.
        /// </summary>
        private byte actionType = 0xff;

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
            // A failed conversion clears BwriteData and rethrows. A null or empty string leaves
            // the earlier bytes in place.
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
                    bwriteData = null;
                    throw;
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
        /// 写入位数（clear为01，未设置不写）
        /// </summary>
        public byte Block
        {
            get { return block; }
            set { block = value; }
        }

        /// <summary>
        /// 是否保留载波
        /// </summary>
        public byte KeepCarrier
        {
            get { return keepCarrier; }
            set { keepCarrier = value; }
        }

        /// <summary>
        /// 鉴权校验密钥类型（0为认证加密密钥，1为读密钥，未设置为0）
        /// </summary>
        public byte AuthType
        {
            get { return authType; }
            set { authType = value; }
        }

        /// <summary>
        /// EPC前过滤设备参数
        /// </summary>
        public ParamEpcFilterPre FilterPre
        {
            get { return filterPre; }
            set { filterPre = value; }
        }

        /// <summary>
        /// 动作类型（0为不处理标签，1为将错误或没有标签的操作结果上传给应用程序，未设置为1）
        /// </summary>
        public byte ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        #endregion Public Variables

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the EPC write id. m is 0 until pack runs.
        /// </summary>
        public MsgBaseWriteEpc()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_WRITE_EPC;
                m = 0x00;
            }
            catch (Exception ex)
            {
            }
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * BUFFER_SIZE];
            int bitPos = 0;

            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 32;
            Util.ConvertIntToBitArray(area, 8).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 8;
            Util.ConvertIntToBitArray(start, 16).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 16;

            // Null or empty data leaves out both the 16-bit count and the data.
            if (null != bwriteData && bwriteData.Length > 0)
            {
                Util.ConvertIntToBitArray((UInt32)bwriteData.Length, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
                Util.ConvertByteArrayToBitArray(bwriteData).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * bwriteData.Length;
            }

            // Reused in turn for the filter, password and pre-filter bytes.
            byte[] filterByte;
            if (null != filter)
            {
                // The filter section is tag 1, a 16-bit byte count, then the bytes. For example, a
                // 6-byte filter adds 1 + 2 + 6 = 9 bytes.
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
                // This is where the hex password turns into bytes. Its length is not written, so
                // the receiver must know the size from the tag alone.
                filterByte = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(filterByte).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * filterByte.Length;
            }

            if (0 != block)
            {
                Util.ConvertIntToBitArray((UInt32)3, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(block, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            // Tag 4 is followed here by tag 6, and the order of these blocks is the order the
            // sections take in the body.
            if (0xff != keepCarrier)
            {
                Util.ConvertIntToBitArray((UInt32)4, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(keepCarrier, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            if (0xff != authType)
            {
                Util.ConvertIntToBitArray((UInt32)6, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(authType, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            if (null != filterPre)
            {
                // The pre-filter uses the same layout as the filter, a tag, a 16-bit count and the
                // bytes, but under tag 7.
                Util.ConvertIntToBitArray((UInt32)7, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                filterByte = filterPre.toBytes();
                Util.ConvertIntToBitArray((UInt32)filterByte.Length, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
                Util.ConvertByteArrayToBitArray(filterByte).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * filterByte.Length;
            }

            if (0xff != actionType)
            {
                Util.ConvertIntToBitArray((UInt32)8, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(actionType, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
            }

            // Determine the message body length
            bool[] resMsgMod = new bool[bitPos];
            // Only the written bits are kept, so m is the exact body length in bytes.
            Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(resMsgMod);
            m = cData.Length;
        }

        /// <summary>
        /// Any non-empty reply is decoded from its first byte alone. Codes 0 to 11 get text; other
        /// codes leave RtMsg as it was.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dicData = new Dictionary<byte, string>() {
                {0, "Success."},  //成功 
                {1, "Port parameter error."},   //端口参数错误
                {2, "Filter parameter error."}, //过滤参数错误
                {3, "Write parameter error."},  //写参数错误
                {4, "CRC check error."}, //CRC校验错误
                {5, "Underpower error."},//功率不足错误
                {6, "Data area overflow."}, //数据区溢出错误
                {7, "Data area is locked."},//数据区锁定错误
                {8, "Access password error."},   //标签鉴权失败或密码错误
                {9, "Other error."},    //其他错误 
                {10, "Label is missing."},  //标签丢失错误
                {11, "Command error."} //操作错误（第二级错误码）
            };

            if (null != cData && cData.Length > 0)
            {
                RtCode = cData[0];
                if (dicData.ContainsKey(RtCode))
                {
                    RtMsg = dicData[RtCode];
                }
            }
        }
    }
}
