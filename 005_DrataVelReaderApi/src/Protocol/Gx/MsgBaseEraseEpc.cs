/*
 * Builds the request body that erases a range of one tag memory area and reads the result code.
 * pack always writes a 9-byte fixed part: a 32-bit antenna mask, an 8-bit area, a 16-bit start and
 * a 16-bit length. It then appends each optional parameter only while its property holds a
 * non-default value, each behind a one-byte tag. ackUnpack takes the first reply byte as the
 * return code and looks up its text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseEraseEpc : Message
    {
        /// <summary>
        /// 天线组合状态
        /// </summary>
        private UInt32 antennaEnable;

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        /// <summary>
        /// 擦除区域  00b：保留区 01b：EPC区 10b：TID区 11b：用户区
        /// </summary>
        private byte area;
        public byte Area
        {
            get { return area; }
            set { area = value; }
        }

        /// <summary>
        /// 起始地址
        /// </summary>
        private ushort start;
        public UInt16 Start
        {
            get { return start; }
            set { start = value; }
        }

        /// <summary>
        /// 长度
        /// </summary>
        private ushort len;
        public UInt16 Len
        {
            get { return len; }
            set { len = value; }
        }

        /// <summary>
        /// 过滤器
        /// </summary>
        private ParamEpcFilter filter;
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        /// <summary>
        /// 访问密码
        /// </summary>
        private String hexPassword;
        /// <summary>
        /// Null or empty leaves the password out; otherwise it is converted from hex and written
        /// with no length field, so its byte count follows from the string alone.
        /// </summary>
        public String HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }
        /// <summary>
        /// 块擦除区大小
        /// </summary>
        private byte block;
        /// <summary>
        /// 0 means not set: pack writes the tag-3 block section only for nonzero values.
        /// </summary>
        public byte Block
        {
            get { return block; }
            set { block = value; }
        }
        /// <summary>
        /// 是否保留载波 0为不保留载波 1为保留
        /// </summary>
        private byte keepCarrier = (byte)0xFF;
        /// <summary>
        /// 0xFF is the "not set" value: pack omits the tag-4 carrier section while the field holds
        /// 0xFF, so only an explicit 0 or 1 is sent.
        /// </summary>
        public byte KeepCarrier
        {
            get { return keepCarrier; }
            set { keepCarrier = value; }
        }
        public MsgBaseEraseEpc()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 27;
                this.m = 0;
            }
            catch (Exception)
            {
            }
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];
            int _pos = 0;
            // Fixed part: 4 + 1 + 2 + 2 = 9 bytes, present in every request.
            Util.ConvertIntToBitArray(this.antennaEnable, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            Util.ConvertIntToBitArray(this.area, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            Util.ConvertIntToBitArray(this.start, 16).CopyTo(bitBuffer, _pos); _pos += 16;
            Util.ConvertIntToBitArray(this.len, 16).CopyTo(bitBuffer, _pos); _pos += 16;

            if (null != filter)
            {
                // The tag-1 filter is the only section with a 16-bit byte count between its tag
                // and its data.
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] filterBytes = filter.toBytes();
                Util.ConvertIntToBitArray((uint)filterBytes.Length, 16).CopyTo(bitBuffer, _pos);
                _pos += 16;

                Util.ConvertByteArrayToBitArray(filterBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * filterBytes.Length;
            }
            if (!string.IsNullOrEmpty(hexPassword))
            {
                Util.ConvertIntToBitArray(2u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] passwordBytes = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(passwordBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * passwordBytes.Length;
            }
            if (0 != block)
            {
                Util.ConvertIntToBitArray(3u, 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(this.block, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            }
            if ((byte)0xFF != keepCarrier)
            {
                Util.ConvertIntToBitArray(4u, 8).CopyTo(bitBuffer, _pos);
                _pos += 8;
                Util.ConvertIntToBitArray((uint)(this.keepCarrier), 8).CopyTo(bitBuffer, _pos);
                _pos += 8;
            }

            // Example: a filter whose toBytes returns 5 bytes plus KeepCarrier 1 gives 9 + (1 + 2
            // + 5) + (1 + 1) = 19 bytes.
            bool[] target = new bool[_pos];
            Array.Copy(bitBuffer, 0, target, 0, _pos);

            this.cData = Util.ConvertBitArrayToByteArray(target);
            this.m = this.cData.Length;                        //消息体数据长度
        }
        public override void ackUnpack()
        {
            Dictionary<byte, String> dic = new Dictionary<byte, String>();
            dic.Add((byte)0, "Success.");
            dic.Add((byte)1, "Port parameter error.");
            dic.Add((byte)2, "Filter parameter error.");
            dic.Add((byte)3, "Erase parameter error.");
            dic.Add((byte)4,"CRC check error.");   
            dic.Add((byte)5,"Underpower error.");        
            dic.Add((byte)6,"Data area overflow.");     
            dic.Add((byte)7,"Data area is locked.");     
            dic.Add((byte)8,"Access password error.");    
            dic.Add((byte)9,"Other error.");              
            dic.Add((byte)10,"Label is missing.");              
            dic.Add((byte)11,"Command error.");   

            // Any non-empty reply is accepted and only its first byte is read. A code outside 0 to
            // 11 sets RtCode but leaves RtMsg as it was.
            if (null != this.cData && cData.Length != 0)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
            }
        }
    }
}
