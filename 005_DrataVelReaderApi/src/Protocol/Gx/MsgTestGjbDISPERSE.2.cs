/*
 * Packs an antenna number and a frequency point into a request for test message id 42, then reads
 * back a one-byte result. The constructor fixes the type and id, and the caller fills AntennaNum
 * and FreqCursor. pack() turns them into cData and sets ag to its length. ackUnpack() maps the
 * reply byte to RtCode and, where known, RtMsg.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestGjbDISPERSE : Message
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

        public MsgTestGjbDISPERSE()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = (byte)MsgTypeV3.READER_TEST_MESSAGE;
                msgType.msgId = 42;
                this.ag = 0;
            }
            catch { }
        }

        #endregion
        #region 打包 解包

        public override void pack()
        {
            // BitArray.CopyTo throws unless this buffer holds at least 40 bools, so BUFFER_SIZE *
            // 8 must cover both fields.
            bool[] newBuf = new bool[BUFFER_SIZE * 8];
            int pos = 0;
            // 天线号
            BitArray bAntennaNum = Util.ConvertIntToBitArray(this.antennaNum, 32);
            bAntennaNum.CopyTo(newBuf, pos);
            // Advancing pos by 32 places the frequency point at bit offset 32, directly after the
            // antenna number.
            pos += 32;
            // 频点
            BitArray bFreqCursor = Util.ConvertIntToBitArray(this.freqCursor, 8);
            bFreqCursor.CopyTo(newBuf, pos);
            pos += 8;
            // pos now equals 40. Copying just that many bits means cData holds the two fields and
            // nothing from the rest of the scratch buffer.
            bool[] temp1 = new bool[pos];
            Array.Copy(newBuf, 0, temp1, 0, temp1.Length);
            this.cData = Util.ConvertBitArrayToByteArray(temp1);
            ag = cData.Length;
            
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> errDic = new Dictionary<byte, string>() { { 0x00, "操作成功" }, { 0x01, "操作失败" }, { 0x02, "参数错误" }, { 0x03, "功率过高" }, { 0x04, "开锁口令错误" } };
            // Only an exactly one-byte reply is decoded, and any other reply leaves RtCode and
            // RtMsg untouched. RtMsg is set only for codes 0x00 to 0x04, and an unknown code keeps
            // the old text.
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
