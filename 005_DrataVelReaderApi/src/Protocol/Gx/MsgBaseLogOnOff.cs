/*
 * Builds the request that carries a type byte and, for type 1, the three log-switch values, then
 * decodes the reply. When RwType is 1, the body holds three (id, value) pairs with ids 1, 2 and 3
 * for antenna switching, antenna standing-wave and module temperature. Any other RwType gives a
 * body of just that single byte. ackUnpack reads the return code and, from replies long enough to
 * hold the pairs, reads the three values back into the same properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseLogOnOff : Message
    {

        /// <summary>
        /// 需要获取的数据类型
        /// </summary>
        private byte rwType;

        /// <summary>
        /// Selects the body layout in pack: only 1 adds the three value pairs.
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        /// <summary>
        /// 天线切换时打印信息开关
        /// </summary>
        private byte antChangeOnOff;

        public byte AntChangeOnOff
        {
            get { return antChangeOnOff; }
            set { antChangeOnOff = value; }
        }

        /// <summary>
        /// 天线驻波过高打印信息开关
        /// </summary>
        private byte antStatusOnOff;

        public byte AntStatusOnOff
        {
            get { return antStatusOnOff; }
            set { antStatusOnOff = value; }
        }

        /// <summary>
        /// 发射模块工作温度
        /// </summary>
        private byte moduleTemperature;

        public byte ModuleTemperature
        {
            get { return moduleTemperature; }
            set { moduleTemperature = value; }
        }

        public MsgBaseLogOnOff()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 15;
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
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            // The ids 1, 2 and 3 are fixed constants written before each value, matching the bytes
            // ackUnpack skips.
            if (1 == rwType)
            {
                Util.ConvertIntToBitArray((uint)(0x01), 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(antChangeOnOff, 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray((uint)(0x02), 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(antStatusOnOff, 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray((uint)(0x03), 8).CopyTo(bitBuffer, _pos); _pos += 8;
                Util.ConvertIntToBitArray(moduleTemperature, 8).CopyTo(bitBuffer, _pos); _pos += 8;
            }

            // Example: RwType 1 gives 8 + 6 × 8 = 56 bits, a 7-byte body; RwType 0 gives a 1-byte
            // body.
            bool[] target = new bool[_pos];
            Array.Copy(bitBuffer, 0, target, 0, _pos);

            this.cData = Util.ConvertBitArrayToByteArray(target);
            this.m = this.cData.Length; //消息体数据长度
        }

        /// <summary>
        /// Byte 0 is the return code. When at least 7 bytes arrive, the rest is read as the three
        /// (id, value) pairs in the order pack writes them.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, String> dic = new Dictionary<byte, String>();
            dic.Add((byte)0, "Success.");
            dic.Add((byte)1, "Other error.");
            if (null != this.cData && this.cData.Length != 0)
            {
                RtCode = this.cData[0];
                // Codes other than 0 and 1 set RtCode without changing RtMsg.
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
                // Shorter replies update only RtCode and RtMsg, leaving the three switch fields as
                // they were.
                if (cData.Length >= 7)
                {
                    int _counter2 = 0;
                    BitArray newBit2 = Util.ConvertByteArrayToBitArray(cData);
                    // Start at bit 8 to skip the return code already read into RtCode.
                    _counter2 = 8;
                    // Id bytes are read only to move the cursor and are not checked, so the values
                    // are taken by position from reply bytes 2, 4 and 6.
                    Util.CalculateVal(ref newBit2, ref _counter2, 8);
                    antChangeOnOff = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                    Util.CalculateVal(ref newBit2, ref _counter2, 8);
                    antStatusOnOff = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                    Util.CalculateVal(ref newBit2, ref _counter2, 8);
                    moduleTemperature = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                }
            }
        }
    }
}
