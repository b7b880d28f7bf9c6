/*
 * Reads or writes group-report settings as a tag/value list. pack writes RwType and, when RwType
 * is 1, three tagged fields: tag 1 with the OnOff byte, tag 2 with the GroupType byte, and tag 3
 * with the 32-bit CycleTime. ackUnpack takes the result code from the first reply byte and then
 * walks the rest of the reply as the same tagged fields, overwriting only those present. The
 * constructor sets mt_8_11 "0001" and msgId 47.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 组上报开关
    /// </summary>
    public class MsgAppGroupReportOnOff : Message
    {
        /// <summary>
        /// 读写
        /// </summary>
        private byte rwType = 0;
        /// <summary>
        /// 开关
        /// </summary>
        private byte onOff = 0;
        /// <summary>
        /// 组上报类型
        /// </summary>
        private byte groupType = 0;
        /// <summary>
        /// 循环时间
        /// </summary>
        private uint cycleTime = 0;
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
        /// 组上报类型
        /// </summary>
        public byte GroupType
        {
            get { return groupType; }
            set { groupType = value; }
        }
        /// <summary>
        /// 循环时间
        /// </summary>
        public uint CycleTime
        {
            get { return cycleTime; }
            set { cycleTime = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGroupReportOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 47;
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
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, offset);
            offset += 8;
            // With RwType 1 all three fields are always sent, making the body 1 + 2 + 2 + 5 = 10
            // bytes. For example, RwType 1, OnOff 1, GroupType 0, CycleTime 1000 packs as 1; tag
            // 1, value 1; tag 2, value 0; tag 3, then 1000 in four bytes. Any other RwType gives a
            // one-byte body.
            if (1 == rwType)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bits, offset);
                offset += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, offset);
                offset += 8;

                Util.ConvertIntToBitArray(2, 8).CopyTo(bits, offset);
                offset += 8;
                Util.ConvertIntToBitArray(groupType, 8).CopyTo(bits, offset);
                offset += 8;

                Util.ConvertIntToBitArray(3, 8).CopyTo(bits, offset);
                offset += 8;
                // The value goes through the CycleTime property, which returns the same cycleTime
                // field. Its 32-bit width must match the 32-bit read for tag 3 in ackUnpack.
                Util.ConvertIntToBitArray(CycleTime, 32).CopyTo(bits, offset);
                offset += 32;
            }

            // Only the written bits are kept: 80 bits for a write, 8 bits otherwise.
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
            // The code table is rebuilt on each call. Unlisted codes set RtCode but leave RtMsg as
            // it was.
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
                // Replies shorter than three bytes carry only the result code and no fields.
                if (cData.Length >= 3)
                {
                    int offset = 0;
                    BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                    // This skips the result code. The loop then runs until offset reaches the end
                    // of cData in bits.
                    offset += 8;
                    while (offset < cData.Length * 8)
                    {
                        // Each pass reads a one-byte tag, then the width that tag implies: 8 bits
                        // for tags 1 and 2, 32 bits for tag 3. For example, tag 3 followed by four
                        // bytes consumes 40 bits and sets cycleTime. Tags may come in any order,
                        // and a repeated tag overwrites the earlier value.
                        switch ((byte)Util.CalculateVal(ref dataBits, ref offset, 8))
                        {
                            case 0x01://修改上报开关结果
                                this.onOff = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                                break;
                            case 0x02:
                                this.groupType = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                                break;
                            case 0x03:
                                this.cycleTime = (uint)Util.CalculateVal(ref dataBits, ref offset, 32);
                                break;
                            // An unknown tag consumes only its own byte, so the byte after it is
                            // read as the next tag. Later fields line up only if every tag before
                            // them is known.
                            default: break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
