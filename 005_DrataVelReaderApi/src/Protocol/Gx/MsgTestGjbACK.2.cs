/*
 * Sends test message id 47 with a 32-bit antenna number followed by an 8-bit frequency point, and
 * decodes a single status byte from the reply. AntennaNum and FreqCursor must be set before
 * pack(), because pack() serialises them into cData and sets ag to its length. ackUnpack() reads
 * the reply into RtCode and RtMsg.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestGjbACK : Message
    {
        #region 参数定义

        /// <summary>
        /// 天线号
        /// </summary>
        uint antennaNum;
        /// <summary>
        /// 频点
        /// </summary>
        byte freqCursor;

        /// <summary>
        /// 天线号
        /// </summary>
        public uint AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }
        /// <summary>
        /// 频点
        /// </summary>
        public byte FreqCursor
        {
            get { return freqCursor; }
            set { freqCursor = value; }
        }
        #endregion
        #region 构造

        public MsgTestGjbACK()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = (byte)MsgTypeV3.READER_TEST_MESSAGE;
                msgType.msgId = 47;
                this.ag = 0;
            }
            catch { }
        }

        #endregion
        #region 打包 解包

        public override void pack()
        {
            // BitArray.CopyTo needs room for 40 bools, so BUFFER_SIZE * 8 must be at least 40 or
            // the copy throws.
            bool[] newBuf = new bool[BUFFER_SIZE * 8];
            int pos = 0;
            // 天线号
            BitArray bAntennaNum = Util.ConvertIntToBitArray(this.antennaNum, 32);
            bAntennaNum.CopyTo(newBuf, pos);
            // Field order is fixed: 32 antenna bits at offset 0, then frequency bits at offset 32.
            pos += 32;
            // 频点
            BitArray bFreqCursor = Util.ConvertIntToBitArray(this.freqCursor, 8);
            bFreqCursor.CopyTo(newBuf, pos);
            pos += 8;
            // Cutting the buffer to pos bits (40) keeps the unused tail of the scratch buffer out
            // of cData.
            bool[] temp1 = new bool[pos];
            Array.Copy(newBuf, 0, temp1, 0, temp1.Length);
            this.cData = Util.ConvertBitArrayToByteArray(temp1);
            ag = cData.Length;
            
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> errDic = new Dictionary<byte, string>() { { 0x00, "操作成功" }, { 0x01, "操作失败" }, { 0x02, "参数错误" }, { 0x03, "功率过高" }, { 0x04, "开锁口令错误" } };
            // A reply of any length other than one byte, or a null reply, is ignored entirely. For
            // the one-byte case, codes 0x00 to 0x04 get a text in RtMsg, and any other code sets
            // RtCode only, leaving the previous RtMsg.
            if (this.cData != null && this.cData.Length == 1)
            {
                RtCode= this.cData[0];
                if (errDic.ContainsKey(RtCode))
                {
                    RtMsg = errDic[RtCode];
                }
            }
        }

        #endregion
    }

}
