/*
 * Builds a tag-write request and reads its one-byte result code. pack lays out a fixed header of
 * antenna mask (32 bits), memory area (8 bits) and start address (16 bits). Optional parts follow:
 * the write data with a 16-bit byte count, then tagged items for the filter (1), access password
 * (2), Auth type (3), forced-kill flag (4) and carrier-keeping flag (5). Each optional part is
 * skipped when its field is null, empty or at the 0xff default. ackUnpack maps the first reply
 * byte to RtCode and, for codes 0 to 13, to RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 写标签 
    /// </summary>
    [Serializable]
    public class MsgBaseWriteGJb : Message
    {
        #region 属性
        /// <summary>
        /// 天线端口
        /// </summary>
        private UInt32 antennaEnable;

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        /// <summary>
        /// 存储区 
        /// </summary>
        private byte area;
        public byte Area
        {
            get { return area; }
            set { area = value; }
        }

        /// <summary>
        /// 存储区起始地址 （GJB Data中起始地址固定为0）
        /// </summary>
        private UInt16 start;
        /// <summary>
        /// This is the address field. Inside pack, the local variable start shadows it, so the
        /// address is written through this.start.
        /// </summary>
        public UInt16 Start
        {
            get { return start; }
            set { start = value; }
        }

        private string hexWriteData;
        public string HexWriteData
        {
            get { return hexWriteData; }
            set
            {
                // The hex text and BwriteData are kept together. A non-empty value is converted at
                // once, and a null or empty value leaves BwriteData as it was. A conversion
                // failure clears BwriteData before the exception is rethrown.
                hexWriteData = value;
                try
                {
                    if (!String.IsNullOrEmpty(hexWriteData))
                    {
                        bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
                    }
                }
                catch
                {
                    bwriteData = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// 写入数据16进制转换成字节数组存储 
        /// </summary>
        private byte[] bwriteData;
        /// <summary>
        /// Setting BwriteData directly does not update HexWriteData; pack reads only BwriteData.
        /// </summary>
        public byte[] BwriteData
        {
            get { return bwriteData; }
            set { bwriteData = value; }
        }

        /// <summary>
        /// Select参数 
        /// </summary>
        private ParamEpcFilter filter;
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        /// <summary>
        /// 标签的访问密码
        /// </summary>
        private string hexPassword;
        public string HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }

        /// <summary>
        /// Auth 认证类型，(0-使用动态秘钥，1-使用静态秘钥) （0xff：不配置此参数），（注：读写模块支持该参数，但标签可能会不支持）
        /// </summary>
        private byte authType = 0xff;
        public byte AuthType
        {
            get { return authType; }
            set { authType = value; }
        }
        /// <summary>
        /// 是否强制杀 （0-关闭强制杀，1-开启强制杀）
        /// </summary>
        private byte isFmshDispose = 0xff;
        public byte IsFmshDispose
        {
            get { return isFmshDispose; }
            set { isFmshDispose = value; }
        }

        /// <summary>
        /// 是否开启激活标签，保持载波10s的进入通信态功能 （0：不开启，1：开启激活标签保持载波10s的进入通信态功能）
        /// </summary>
        private byte keepCarrier = 0xff;
        public byte KeepCarrier
        {
            get { return keepCarrier; }
            set { keepCarrier = value; }
        }
        #endregion

        #region 构造函数
        public MsgBaseWriteGJb()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010"; msgType.msgId = 0x61;
                this.m = 0;
            }
            catch
            { }

        }
        #endregion

        #region 消息打包
        /// <summary>
        /// Example: four data bytes and no options give 4 + 1 + 2 header bytes plus 2 + 4 for the
        /// data, so cData holds 13 bytes and m is 13.
        /// </summary>
        public override void pack()
        {
            bool[] booldata = new bool[8 * Message.BUFFER_SIZE];
            int start = 0;

            Util.ConvertIntToBitArray(this.antennaEnable, 32).CopyTo(booldata, start);
            start += 32;
            Util.ConvertIntToBitArray(this.area, 8).CopyTo(booldata, start);
            start += 8;
            Util.ConvertIntToBitArray(this.start, 16).CopyTo(booldata, start);
            start += 16;
            // With no data, neither the count nor any data bytes are written, so the address is
            // followed directly by the first tagged item, if any.
            if (this.bwriteData != null && this.bwriteData.Length > 0)//写入Data
            {
                Util.ConvertIntToBitArray((uint)this.bwriteData.Length, 16).CopyTo(booldata, start);
                start += 16;
                Util.ConvertByteArrayToBitArray(this.bwriteData).CopyTo(booldata, start);
                start += 8 * this.bwriteData.Length; 
            }
            if (null != filter)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(booldata, start);
                start += 8;
                // The filter's bytes come from its own toBytes and are framed here by tag 1 and a
                // 16-bit byte count.
                byte[] filterData = this.filter.toBytes();
                Util.ConvertIntToBitArray((uint)filterData.Length, 16).CopyTo(booldata, start);
                start += 16;
                Util.ConvertByteArrayToBitArray(filterData).CopyTo(booldata, start);
                start += 8 * filterData.Length;
            }
            if (!String.IsNullOrEmpty(this.hexPassword))//写入标签密码
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(booldata, start);
                start += 8;
                // Unlike the filter, the password has no count field after tag 2. Its length is
                // simply that of the converted hex string; for example, eight hex digits give four
                // bytes.
                byte[] password = Util.ConvertHexStringToByteArray(this.hexPassword);
                Util.ConvertByteArrayToBitArray(password).CopyTo(booldata, start);
                start += 8 * password.Length;
            }
            // Auth type 1, for example, appends the two bytes 03 01; flags 4 and 5 below follow
            // the same tag-then-byte form.
            if (0xff != authType)//写入Auth认证类型
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(booldata, start);
                start += 8;
                Util.ConvertIntToBitArray(this.authType, 8).CopyTo(booldata, start);
                start += 8;
            }
            if (0xff != isFmshDispose)//写入是否强制杀
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(booldata, start);
                start += 8;
                Util.ConvertIntToBitArray(this.isFmshDispose, 8).CopyTo(booldata, start);
                start += 8;
            }
            if (0xff != keepCarrier)//写入：是否开启激活标签，保持载波10s的进入通信态功能
            {
                Util.ConvertIntToBitArray(5, 8).CopyTo(booldata, start);
                start += 8;
                Util.ConvertIntToBitArray(this.keepCarrier, 8).CopyTo(booldata, start);
                start += 8;
            }

            // Only the written bits are kept, so m matches the real body length rather than
            // BUFFER_SIZE.
            bool[] data = new bool[start];
            Array.Copy(booldata, 0, data, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(data);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() 
            { 
                {0,"Success."},
                {1,"Port parameter error."},
                {2,"Filter parameter error."},
                {3,"Write parameter error."},
                {4,"CRC check error."},
                {5,"Underpower error."},
                {6,"Data area overflow."},
                {7,"Data area is locked."},
                {8,"Access password error."},
                {9,"Permission denied."},
                {10,"Identify failure."},
                {11,"Other error."},
                {12,"Label is missing."},
                {13,"Command error."}
            };

            if (null != cData && cData.Length > 0)
            {
                // Only the first byte is read. A null or empty reply leaves RtCode and RtMsg
                // untouched, and a code above 13 sets RtCode without changing RtMsg.
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }
            }
        }
        #endregion
    }
}
