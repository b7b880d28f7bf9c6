/*
 * Frames and unframes messages for a hub device. A frame is a head byte, a 4-byte HubMsgType, an
 * optional RS-485 address byte, a 16-bit payload length, the payload, and a CRC computed over
 * everything after the head. Senders configure a subclass, call pack to fill cData and dataLen,
 * then call toBytes to frame them. Receivers build a HubMessage from the raw frame, verify it with
 * checkCRC, and pass its cData to a subclass through ackUnpack(byte[]). Each subclass fixes its
 * message ID in msgType and turns the reply payload into RtCode, RtMsg or its own fields.
 */
using System;
using System.Collections.Generic;

using DrataVel.Reader.Api;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.GxHub
{
    /// <summary>
    /// Gx报文类
    /// </summary>
    [Serializable]
    public class HubMessage:Message
    {
        /// <summary>
        /// 消息头
        /// </summary>
        public static byte head = 0x5A;

        /// <summary>
        /// Frame size limit in bytes used by toBytes and the subclasses' pack buffers. It is static
        /// and public, so changing it affects every message.
        /// </summary>
        public static int BUFFER_SIZE = 512;
        
        /// <summary>
        /// Its mt_13 flag decides, during parsing, whether an RS-485 address byte sits after the
        /// type.
        /// </summary>
        public HubMsgType msgType;
        private byte rs485Address;
        /// <summary>
        /// 报文数据长度
        /// </summary>
        protected int dataLen;
        /// <summary>
        /// Payload bytes. pack sets them when sending; they are taken from the frame, or from
        /// ackUnpack(byte[]), when receiving.
        /// </summary>
        public byte[] cData;
        /// <summary>
        /// 校验值
        /// </summary>
        protected byte[] crc;
        /// <summary>
        /// 校验值区域
        /// </summary>
        protected byte[] crcData;

        /// <summary>
        /// The whole frame as received, or as last built by toBytes; toString renders these bytes
        /// as hex.
        /// </summary>
        public byte[] msgData;//完整的数据报文

        /// <summary>
        /// 485地址
        /// </summary>
        public byte Rs485Address
        {
            set { rs485Address = value; }
            get { return rs485Address; }
        }
        /// <summary>
        /// 返回值
        /// </summary>
        private byte rtCode = 0xff;
        /// <summary>
        /// 返回值说明
        /// </summary>
        private string rtMsg = "unkonw error.";


        /// <summary>
        /// Holds 0xff, and RtMsg its default text, until a subclass's ackUnpack accepts a reply.
        /// </summary>
        public byte RtCode
        {
            get { return rtCode; }
            set { rtCode = value; }
        }
        public string RtMsg
        {
            get { return rtMsg; }
            set { rtMsg = value; }
        }


        public HubMessage()
        {
            
        }
        /// <param name="data"></param>
        public HubMessage(byte[] data):base(data)
        {
            // Any failure, such as null data or a frame too short for its declared length, is
            // logged and not rethrown. The fields read so far stay set and the rest remain null or
            // zero.
            try
            {
                if (data == null)
                {
                    throw new Exception("data can not be null.");
                }
                msgData = data;
                //1+4+nBytes+2
                //头及校验值不进入校验运算,其他的都要进入校验计算
                //计算CRC的区域

                crcData = new byte[data.Length - 3];
                // crcData spans from byte 1 to just before the last 2 bytes, skipping the head and
                // the CRC. For example, a 12-byte frame gives 9 bytes starting at index 1. A frame
                // under 3 bytes makes the allocation above throw.
                Array.Copy(data, 1, crcData, 0, crcData.Length);

                byte[] typeBytes = new byte[4];
                // Bytes 1 to 4 hold the message type.
                Array.Copy(data, 1, typeBytes, 0, typeBytes.Length);
                msgType = new HubMsgType(typeBytes);

                System.Collections.BitArray bitArray = Util.ConvertByteArrayToBitArray(data);

                //联系类型 1 485 0非485
                int p = 40;
                // p starts at bit 40, past the head byte and the 4 type bytes. The address byte is
                // read only when type bit 13 is "1", which shifts the length field by 8 bits.
                if (msgType.mt_13.Equals("1"))
                {
                    rs485Address = (byte)Util.CalculateVal(ref bitArray, ref p, 8);
                }

                // The payload length is read as 16 bits. p stays byte aligned, so p / 8 is a byte
                // offset. For example, with no address the payload starts at byte 7, and with 3
                // payload bytes the CRC starts at byte 10.
                dataLen = (UInt16)Util.CalculateVal(ref bitArray, ref p, 16);
                if (dataLen > 0)
                {
                    cData = new byte[dataLen];
                    Array.Copy(data, p / 8, cData, 0, cData.Length);
                    p += cData.Length * 8;
                }
                // The 2 bytes right after the payload are taken as the received CRC for checkCRC.
                crc = new byte[2];
                Array.Copy(data, p / 8, crc, 0, crc.Length);
            }
            catch (Exception ex)
            {
                Log.Error("Message unpacking error :" + ex.Message);
            }
        }
        /// <returns></returns>
        public byte[] toBytes()
        { 
            // Frames without an RS-485 address byte.
            return toBytes(false);
        }
        /// <returns></returns>
        public byte[] toBytes(bool is485)
        {
            // is485 only controls whether the address byte is written; it does not change
            // msgType.mt_13. A receiver using HubMessage(byte[]) reads the address only if mt_13
            // was also set to "1".
            byte[] data = null;
            int p = 0;
            bool[] bitArray = new bool[BUFFER_SIZE * 8 + 1];

            Util.ConvertByteToBitArray(head).CopyTo(bitArray, p);
            p += 8;

            Util.ConvertByteArrayToBitArray(msgType.toBytes()).CopyTo(bitArray, p);
            p += msgType.toBytes().Length * 8;

            //联系类型
            if (is485)
            {
                Util.ConvertByteToBitArray(rs485Address).CopyTo(bitArray, p);
                p += 8;
            }

            Util.ConvertIntToBitArray((uint)dataLen, 16).CopyTo(bitArray, p);
            p += 16;

            // The payload is written only when its length matches dataLen; otherwise the length
            // field still carries dataLen and no payload bytes follow.
            if (cData != null && cData.Length != 0 && cData.Length == dataLen)
            {
                Util.ConvertByteArrayToBitArray(cData).CopyTo(bitArray, p);
                p += Util.BYTEBITS * cData.Length;
            }

            bool[] crcc = new bool[p];
            Array.Copy(bitArray, 0, crcc, 0, p);

            // The bits so far are turned into bytes and the head byte is dropped. The CRC
            // therefore covers the type, the optional address, the length and the payload, the
            // same area checkCRC checks on a received frame.
            byte[] crcb = Util.ConvertBitArrayToByteArray(crcc);

            byte[] bs = new byte[crcb.Length - 1];
            Array.Copy(crcb, 1, bs, 0, bs.Length);

            // The CRC bytes are appended after the payload and kept in crc; msgData is then
            // replaced with the full frame.
            crc = CRC16Util.makeCrc16_1021(bs);
            Util.ConvertByteArrayToBitArray(crc).CopyTo(bitArray, p);
            p += Util.BYTEBITS * crc.Length;

            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);
            data = Util.ConvertBitArrayToByteArray(usedBits);
            msgData = data;
            return data;
        }

        /// <summary>
        /// 报文组装
        /// 发送方调用
        /// </summary>
        public virtual void pack()
        {
            // The base pack sends an empty payload. Subclasses that do not override pack, such as
            // MsgAppGetSerialParam, rely on this.
            dataLen = 0;
        }
        /// <summary>
        /// 报文解析
        /// 接受方调用
        /// </summary>
        public virtual void ackUnpack()
        { 
            
        }

        /// <summary>
        /// 认为cdata获取变化后的动作
        /// </summary>
        /// <param name="data"></param>
        public virtual void ackUnpack(byte[] data)
        {
            // Stores the received payload, then runs the subclass's parameterless ackUnpack, which
            // reads cData.
            cData = data;
            ackUnpack();
        }

        /// <summary>
        /// CRC校验
        /// </summary>
        /// <returns></returns>
        public bool checkCRC()
        {
            // Gives a real result only on a message built from received bytes, since toBytes never
            // fills crcData; otherwise it returns false. Any exception, such as a stored CRC
            // shorter than the computed one, also yields false.
            try
            {
                if (crcData != null && crc != null)
                {
                    byte[] cs = CRC16Util.makeCrc16_1021(crcData);
                    for (int i = 0; i < cs.Length; i++)
                    {
                        if (crc[i] != cs[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            catch
            {
 
            }
            return false;
        } 
        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns></returns>
        public string toString()
        {
            return Util.BytesToHexString(msgData); 
        }
        
    }

    /// <summary>
    /// 切换Hub端口
    /// </summary>
    public class MsgHubChange : HubMessage
    {
        /// <summary>
        /// Port number sent as the single payload byte.
        /// </summary>
        private byte portIndex;

        public byte PortIndex
        {
            get { return portIndex; }
            set { portIndex = value; }
        }

        public MsgHubChange() 
        {
            try
            {

                // Message ID 3 with bits 8 to 11 set to 0001; the RS-485 flag stays "0".
                msgType = new HubMsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 3;
                dataLen = 0;
            }
            catch 
            { 
            }
        }
        public override void pack()
        {
            bool[] bitArray = new bool[HubMessage.BUFFER_SIZE * 8];
            int p = 0;

            Util.ConvertIntToBitArray(portIndex, 8).CopyTo(bitArray, p);
            p += 8;

            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);
            cData = Util.ConvertBitArrayToByteArray(usedBits);
            dataLen = cData.Length;
        }
        /// <summary>
        /// A 1-byte reply becomes RtCode, and codes 0 to 2 also set RtMsg; any other code keeps the
        /// default text. Replies of other lengths leave RtCode at 0xff.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dic = new Dictionary<byte, string>(){
                {0x00,"Success."},{0x01,"Frequency parameter reader is not supported."},{0x02,"Save failure."}
            };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
            }
        }
    }
    #region 应用层功能命令
    /// <summary>
    /// 获取硬件版本
    /// </summary>
    public class MsgHubGetVersion : HubMessage
    {
        private byte ver1;
        private byte ver2;
        private byte ver3;
        private byte ver4;
        public byte Ver1
        {
            get { return ver1; }
            set { ver1 = value; }
        }
        public byte Ver2
        {
            get { return ver2; }
            set { ver2 = value; }
        }
        public byte Ver3
        {
            get { return ver3; }
            set { ver3 = value; }
        }
        public byte Ver4
        {
            get { return ver4; }
            set { ver4 = value; }
        }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version
        {
            get 
            {
                return ver1.ToString() + "." + ver2 + "." + ver3 + "." + ver4; }
        }
        public MsgHubGetVersion()
        {
            try
            {

                // Message ID 0 in the same 0001 group.
                msgType = new HubMsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0;
                dataLen = 0;
            }
            catch
            {
            }
        }
        /// <summary>
        /// This empty override leaves dataLen at the 0 set by the constructor, so the request
        /// carries no payload.
        /// </summary>
        public override void pack()
        {

        }
        public override void ackUnpack()
        {
            // Only a reply of exactly 4 bytes is accepted, and it sets RtCode to 0. Any other
            // length leaves RtCode at 0xff and the version at zeros.
            if(cData!=null && cData.Length==0X04)
            {
                ver1 = cData[0];
                ver2 = cData[1];
                ver3 = cData[2];
                ver4 = cData[3];

                RtCode = 0;
            }
        }
    }
    /// <summary>
    /// 获取串口波特率
    /// </summary>
    public class MsgAppGetSerialParam : HubMessage
    {
        private byte baudrateIndex;
        public byte BaudrateIndex
        {
            get { return baudrateIndex; }
            set { baudrateIndex = value; }
        }
        public MsgAppGetSerialParam()
        {
            try
            {

                // Message ID 1. There is no pack override, so the base pack sends an empty
                // payload.
                msgType = new HubMsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 1;
                dataLen = 0;
            }
            catch
            {
            }
        }
        public override void ackUnpack()
        {
            // Any non-empty reply counts as success; only its first byte is read, as the baud rate
            // index.
            if (cData != null && cData.Length != 0)
            {
                int p = 0;
                System.Collections.BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);
                baudrateIndex = (byte)Util.CalculateVal(ref bitArray, ref p, 8);

                RtCode = 0;
            }
        }
    }
    /// <summary>
    /// 设置串口波特率
    /// </summary>
    public class MsgAppSetSerialParam : HubMessage
    {
        private byte baudrateIndex;
        public byte BaudrateIndex
        {
            get { return baudrateIndex; }
            set { baudrateIndex = value; }
        }
        public MsgAppSetSerialParam()
        {
            try
            {

                // Message ID 2.
                msgType = new HubMsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 2;
                dataLen = 0;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends the baud rate index as a 1-byte payload.
        /// </summary>
        public override void pack()
        {
            cData = new byte[1];
            cData[0] = baudrateIndex; 
            dataLen = 1;
        }
        /// <summary>
        /// A 1-byte reply becomes RtCode, with RtMsg set only for codes 0 and 1.
        /// </summary>
        public override void ackUnpack()
        {

            Dictionary<byte, string> dic = new Dictionary<byte, string>(){
                {0x00,"Success."},{0x01,"parameter reader is not supported."}
            };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
            }
        }
    }
    #endregion
}
