/*
 * Builds the request body for a GJB188 inventory and reads its one-byte result. pack writes a
 * 5-byte fixed part: a 32-bit antenna mask and an 8-bit inventory mode. It then appends optional
 * sections, each behind a one-byte tag, for the filter, TID read, user-data read, EPC block,
 * password and timeout, and skips any that are null, empty or zero. ackUnpack decodes only a reply
 * of exactly one byte.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// GJB188协议
    /// </summary>
    [Serializable]
    public class MsgBaseInventoryGJb : Message
    {
        /// <summary>
        /// Bit mask of antennas, written as the first 32 bits of every request.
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
        private ParamEpcFilter filter;

        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        private ParamEpcReadTid readTid;

        public ParamEpcReadTid ReadTid
        {
            get { return readTid; }
            set { readTid = value; }
        }
        private ParamEpcReadUserdata readUserdata;

        public ParamEpcReadUserdata ReadUserdata
        {
            get { return readUserdata; }
            set { readUserdata = value; }
        }
        /// <summary>
        /// When set, these bytes go out under tag 9, placed after the tag-3 section and before the
        /// tag-5 password.
        /// </summary>
        private ParamGBEpcBlock epcBlock;
        public ParamGBEpcBlock EpcBlock
        {
            get { return epcBlock; }
            set { epcBlock = value; }
        }

        /// <summary>
        /// 访问密码
        /// </summary>
        private String hexPassword;

        public String HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }
        /// <summary>
        /// 盘存超时
        /// </summary>
        private uint timeout;

        /// <summary>
        /// 0 means no timeout section; any other value is sent as a 32-bit field under tag 23.
        /// </summary>
        public uint Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public MsgBaseInventoryGJb()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 96;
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
            //ParamEpcFilter
            if (null != filter)
            {
                // The filter alone gets a 16-bit byte count between its tag and its data; the
                // other sections are written raw after their tag.
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] filterBytes = filter.toBytes();
                Util.ConvertIntToBitArray((uint)filterBytes.Length, 16).CopyTo(bitBuffer, _pos);
                _pos += 16;

                Util.ConvertByteArrayToBitArray(filterBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * filterBytes.Length;
            }
            //ParamEpcReadTid
            if (null != readTid)
            {
                Util.ConvertIntToBitArray(2u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] readTidBytes = readTid.toBytes();
                Util.ConvertByteArrayToBitArray(readTidBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * readTidBytes.Length;
            }
            //ParamEpcReadUserdata
            if (null != readUserdata)
            {
                Util.ConvertIntToBitArray(3u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] readUserdataBytes = readUserdata.toBytes();
                Util.ConvertByteArrayToBitArray(readUserdataBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * readUserdataBytes.Length;
            }
            // The blocks below run in code order, so the tags appear on the wire as 1, 2, 3, 9, 5,
            // 23, not in numeric order.
            if (null != epcBlock)
            {
                Util.ConvertIntToBitArray(9u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] epcBlockBytes = epcBlock.toBytes();
                Util.ConvertByteArrayToBitArray(epcBlockBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * epcBlockBytes.Length;
            }
            if (!string.IsNullOrEmpty(hexPassword))
            {
                Util.ConvertIntToBitArray(5u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] passwordBytes = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(passwordBytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * passwordBytes.Length;
            }
            if (uint.MinValue != timeout)
            {
                Util.ConvertIntToBitArray(23u, 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(timeout, 32).CopyTo(bitBuffer, _pos); _pos += 32;
            }
            // Example: antenna mask 1, mode 0 and Timeout 1000 with nothing else set gives 40 + 8
            // + 32 = 80 bits, a 10-byte body with m = 10.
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
            dic.Add((byte)5, "Other error.");   

            // A reply of any other length, including empty, leaves RtCode and RtMsg untouched;
            // codes above 5 set RtCode without changing RtMsg.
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
