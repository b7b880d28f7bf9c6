/*
 * Builds the request body for a GJB lock operation on one tag memory area and decodes the one-byte
 * result. pack writes a 6-byte fixed part: a 32-bit antenna mask, an 8-bit area and an 8-bit lock
 * parameter. It adds a tag-1 filter with a 16-bit byte count if Filter is set, then a tag-2
 * password if HexPassword is non-empty. ackUnpack maps return codes 0 to 13 to text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseLockGJb : Message
    {
        private UInt32 antennaEnable;

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }
        /// <summary>
        /// 区域 00b：访问密码 01b：EPC 10b：TID 11b：用户区
        /// </summary>
        private byte area;

        public byte Area
        {
            get { return area; }
            set { area = value; }
        }

        private byte lockParam;

        /// <summary>
        /// Sent as-is in the byte after the area; this class neither checks nor interprets its
        /// value.
        /// </summary>
        public byte LockParam
        {
            get { return lockParam; }
            set { lockParam = value; }
        }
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
        /// Converted from hex and written with no length field, so the password's size on the wire
        /// follows only from the string's length; null or empty omits it.
        /// </summary>
        public String HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }

        public MsgBaseLockGJb()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 98;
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
            // Fixed fields always come first, in the order antenna mask, area, lock parameter.
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            Util.ConvertIntToBitArray(area, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            Util.ConvertIntToBitArray(lockParam, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            //ParamEpcFilter
            if (null != filter)
            {
                // Tag 1 is followed by the filter's byte count in 16 bits and then the filter
                // bytes themselves.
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
            // Example: a 4-byte filter and a 4-byte password give 6 + (1 + 2 + 4) + (1 + 4) = 18
            // bytes.
            bool[] target = new bool[_pos];
            Array.Copy(bitBuffer, 0, target, 0, _pos);

            this.cData = Util.ConvertBitArrayToByteArray(target);
            this.m = this.cData.Length; //消息体数据长度
        }
        public override void ackUnpack()
        {
            Dictionary<byte, String> dic = new Dictionary<byte, String>();
            dic.Add((byte)0, "Success.");
            dic.Add((byte)1, "Port parameter error.");
            dic.Add((byte)2, "Filter parameter error.");
            dic.Add((byte)3, "Lock parameter error.");
            dic.Add((byte)4,"CRC check error.");   
            dic.Add((byte)5,"Underpower error.");        
            dic.Add((byte)6,"Data area overflow.");     
            dic.Add((byte)7,"Data area is locked.");     
            dic.Add((byte)8,"Access password error.");    
            dic.Add((byte)9,"Permission denied.");              
            dic.Add((byte)10,"Identify failure.");              
            dic.Add((byte)11,"Other error.");    
            dic.Add((byte)12,"Label is missing.");    
            dic.Add((byte)13,"Command error.");   
        
                          
                              
             // A reply of any length other than one byte is ignored, leaving RtCode and RtMsg as
             // they were; a code above 13 sets RtCode without changing RtMsg.
             if (null != this.cData && cData.Length == 1)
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
