/*
 * Builds the request body for a TL inventory and reads the one-byte result. The body is a 32-bit
 * antenna mask and an 8-bit inventory mode, followed by a tagged timeout section only when Timeout
 * is nonzero.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// TL协议盘存
    /// </summary>
    [Serializable]
    public class MsgBaseInventoryTl : Message
    {
        /// <summary>
        /// Bit mask of antennas, always written as the first 32 bits.
        /// </summary>
        private UInt32 antennaEnable;

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        private byte inventoryMode;//要执行的盘存标签操作模式参数 0：新标签（没有进行过盘存）；1：旧标签（已经进行过盘存）；所有其他值：跳过该参数

        public byte InventoryMode
        {
            get { return inventoryMode; }
            set { inventoryMode = value; }
        }
        /// <summary>
        /// 超时时间
        /// </summary>
        private uint timeout;

        /// <summary>
        /// 0 leaves the timeout out of the request; any other value is sent in full as 32 bits.
        /// </summary>
        public uint Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public MsgBaseInventoryTl()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 112;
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
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            Util.ConvertIntToBitArray(inventoryMode, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            // The timeout section is tag 23 then 32 bits, so a set timeout grows the body from 5
            // to 10 bytes.
            if (uint.MinValue != timeout)
            {
                Util.ConvertIntToBitArray(23u, 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(timeout, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            }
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
            dic.Add((byte)3, "Tid parameter reader error.");
            dic.Add((byte)4, "Userdata parameter error.");
            dic.Add((byte)5, "Reserved parameter error.");
            dic.Add((byte)6, "Other error.");   
            
            // Decoding runs only for a reply of exactly one byte. Codes 0 to 6 have text; other
            // codes set RtCode alone.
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
