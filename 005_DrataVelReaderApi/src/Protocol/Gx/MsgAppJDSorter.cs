/*
 * Reads or writes single-item sorting settings as a tag/value list. Each field starts at an unset
 * marker: 255 for OnOff, 65535 for the 16-bit fields, null for ServerIp. When RwType is 1, pack
 * writes only the fields that differ from their marker, each as a one-byte tag followed by its
 * value. ackUnpack takes the result code from the first reply byte. For replies of three or more
 * bytes it walks the rest with the same tags, overwriting only the fields that appear. The
 * constructor sets mt_8_11 "0001" and msgId 102.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 单品分拣（单播）
    /// </summary>
    public class MsgAppJDSorter : Message
    {
        /// <summary>
        /// 读写
        /// </summary>
        private byte rwType = 0;
        /// <summary>
        /// 开关
        /// </summary>
        private byte onOff = 255;
        /// <summary>
        /// 数据中心ip
        /// </summary>
        private string serverIp = null;
        /// <summary>
        /// 端口
        /// </summary>
        private UInt16 serverPort = 65535;
        /// <summary>
        /// 产线速度（cm/s）
        /// </summary>
        private UInt16 lineSpeed = 65535;
        /// <summary>
        /// 包裹间隔（cm）
        /// </summary>
        private UInt16 packageInterval = 65535;
        /// <summary>
        /// 单品包裹最小长度(cm)
        /// </summary>
        private UInt16 packageMinWidth = 65535;
        /// <summary>
        /// 抓拍触发距离偏移（cm负值靠前）
        /// </summary>
        private UInt16 triggerOffset = 65535;
        /// <summary>
        /// TagHub上传TAG组过滤级数
        /// </summary>
        private UInt16 filterCount = 65535;
        /// <summary>
        /// 光控编号
        /// </summary>
        private UInt16 gkNo = 65535;

        /// <summary>
        /// 读写
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        /// <summary>
        /// 开关
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// 数据中心ip
        /// </summary>
        public string ServerIp
        {
            get { return serverIp; }
            set { serverIp = value; }
        }
        /// <summary>
        /// 端口
        /// </summary>
        public UInt16 ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }
        /// <summary>
        /// 产线速度（cm/s）
        /// </summary>
        public UInt16 LineSpeed
        {
            get { return lineSpeed; }
            set { lineSpeed = value; }
        }
        /// <summary>
        /// 包裹间隔（cm）
        /// </summary>
        public UInt16 PackageInterval
        {
            get { return packageInterval; }
            set { packageInterval = value; }
        }
        /// <summary>
        /// 单品包裹最小长度(cm)
        /// </summary>
        public UInt16 PackageMinWidth
        {
            get { return packageMinWidth; }
            set { packageMinWidth = value; }
        }
        /// <summary>
        /// 抓拍触发距离偏移（cm负值靠前）
        /// </summary>
        public UInt16 TriggerOffset
        {
            get { return triggerOffset; }
            set { triggerOffset = value; }
        }
        /// <summary>
        /// TagHub上传TAG组过滤级数
        /// </summary>
        public UInt16 FilterCount
        {
            get { return filterCount; }
            set { filterCount = value; }
        }
        /// <summary>
        /// 光控编号
        /// </summary>
        public UInt16 GkNo
        {
            get { return gkNo; }
            set { gkNo = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppJDSorter()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 102;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
            // The whole body, ServerIp included, must fit in BUFFER_SIZE bytes. Otherwise the
            // CopyTo that runs past the end throws.
            bool[] bits = new bool[8 * Message.BUFFER_SIZE];
            int offset = 0;

            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, offset);
            offset += 8;
            // Any RwType other than 1 sends that byte alone. With RwType 1 and every field still
            // at its marker, the body is also one byte.
            if (1 == rwType)
            {
                // 255 marks OnOff as unset, so 255 itself can never be sent as a switch value.
                if(255 != onOff)
                {
                    Util.ConvertIntToBitArray(1, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, offset);
                    offset += 8;
                }

                // ServerIp goes out as tag 2, a 16-bit character count and the ASCII bytes. An
                // 11-character address adds 1 + 2 + 11 = 14 bytes.
                if (!string.IsNullOrEmpty(serverIp))
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray((UInt32)serverIp.Length, 16).CopyTo(bits, offset);
                    offset += 16;
                    byte[] ipTemp = Encoding.ASCII.GetBytes(serverIp);
                    Util.ConvertByteArrayToBitArray(ipTemp).CopyTo(bits, offset);
                    offset += ipTemp.Length * 8;
                }

                // 65535 marks each 16-bit field as unset, so that value can't be sent. Each field
                // that is set adds 3 bytes: the tag plus 16 bits.
                if (65535 != serverPort)
                {
                    Util.ConvertIntToBitArray(3, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(serverPort, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                if(65535 != lineSpeed)
                {
                    Util.ConvertIntToBitArray(4, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(lineSpeed, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                if(65535 != packageInterval)
                {
                    Util.ConvertIntToBitArray(5, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(packageInterval, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                if(65535 != packageMinWidth)
                {
                    Util.ConvertIntToBitArray(6, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(packageMinWidth, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                // The value is written unchanged as 16 bits. The field is unsigned, and no sign
                // conversion happens here.
                if(65535 != triggerOffset)
                {
                    Util.ConvertIntToBitArray(7, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(triggerOffset, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                if(65535 != filterCount)
                {
                    Util.ConvertIntToBitArray(8, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(filterCount, 16).CopyTo(bits, offset);
                    offset += 16;
                }

                if(65535 != gkNo)
                {
                    // GkNo uses tag 255 rather than continuing the 1 to 8 sequence; ackUnpack
                    // matches it as 0xFF.
                    Util.ConvertIntToBitArray(255, 8).CopyTo(bits, offset);
                    offset += 8;
                    Util.ConvertIntToBitArray(gkNo, 16).CopyTo(bits, offset);
                    offset += 16;
                }
            }
            // For example, RwType 1 with only OnOff and ServerPort set gives 8 + 16 + 24 = 48
            // bits, a 6-byte body.
            bool[] a = new bool[offset];
            Array.Copy(bits, 0, a, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(a);
            this.m = this.cData.Length;

        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // The table is rebuilt on each call. Unlisted codes set RtCode but leave RtMsg
            // unchanged.
            Dictionary<byte, String> paramRetCode = new Dictionary<byte, String> { {0, "Success."},
                                                                                  {1, "Other error."},
                                                                                };
            if (cData != null && cData.Length != 0)
            {
                this.RtCode = cData[0];
                if (paramRetCode.ContainsKey(this.RtCode))
                {
                    this.RtMsg = paramRetCode[this.RtCode];
                }
                // One- and two-byte replies carry only the result code. Three bytes is the
                // shortest reply that holds a tag and a byte value.
                if (cData.Length >= 3)
                {
                    int offset = 0;
                    BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                    offset += 8;
                    // offset starts past the result code, and the loop runs while a byte remains.
                    // Each pass reads a tag, then the value that tag implies: 8 bits for tag 1, a
                    // 16-bit length plus that many ASCII bytes for tag 2, and 16 bits for tags 3
                    // to 8 and 0xFF.
                    while ((offset / 8) < cData.Length)
                    {
                        // Tags can come in any order, and a repeated tag overwrites the earlier
                        // value. A tag with no matching case consumes only its own byte, so the
                        // next byte is read as a tag.
                        byte btParamId = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                        switch (btParamId)
                        {
                            case 0x01://开关
                                this.OnOff = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                                break;
                            case 0x02:
                                // The length counts bytes copied straight from cData. After the
                                // code, the tag and this length, offset is 32, so a length of 11
                                // copies bytes 4 to 14 and moves offset to 32 + 88 = 120. A length
                                // of 0 keeps serverIp, and a length running past the end of cData
                                // makes Array.Copy throw.
                                UInt16 length_Ip = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                if (length_Ip > 0)
                                {
                                    byte[] stringBytes = new byte[length_Ip];
                                    Array.Copy(cData, offset / 8, stringBytes, 0, length_Ip);
                                    this.serverIp = Encoding.ASCII.GetString(stringBytes);
                                    offset += 8 * length_Ip;
                                }
                                break;
                            case 0x03:
                                // Each 16-bit read advances offset by exactly 16, which keeps the
                                // next tag on a byte boundary.
                                this.serverPort = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0x04:
                                this.lineSpeed = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0x05:
                                this.packageInterval = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0x06:
                                this.packageMinWidth = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0x07:
                                this.triggerOffset = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0x08:
                                this.filterCount = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                            case 0xFF:
                                // The 0xFF tag fills the same field that pack writes under tag
                                // 255.
                                this.gkNo = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                                break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
