/*
 * Builds the buzzer configuration request (message id 31), which sends the on/off switch and the
 * beep type, and reads the result of its reply. pack writes onOff then beepType as one byte each,
 * giving a 2-byte payload whose length goes into ag. ackUnpack reads the single result byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetBeep : Message
    {
        private byte onOff;
        /// <summary>
        /// 使用或者不使用蜂鸣器功能相应的开关值：（注：8位无符号， 0-关闭；1-打开）
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// Packed as the second byte, after onOff; swapping the two writes in pack would put each
        /// value in the other's slot.
        /// </summary>
        private byte beepType;
        /// <summary>
        /// 蜂鸣器类型①（注：8位无符号，0-读到关键数据后蜂鸣，1-读到标签后蜂鸣；默认为0）
        /// 
        /// 详见《GX101X99S-GX2200S系列嵌入式读写模块投标技术文件》24页
        /// </summary>
        public byte BeepType
        {
            get { return beepType; }
            set { beepType = value; }
        }

        public MsgAppSetBeep()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;   
            msgType.msgId = 31;
            this.ag = 0;
            }
            catch(Exception e)
            {
            }
        }

        public override void pack()
        {
            // madeBits tracks the write position; each field is copied there and the cursor then
            // advances, so the order of these blocks is the wire order.
            bool[] transferArray = new bool[Message.BUFFER_SIZE * 8];
            int madeBits = 0;
            BitArray tempBitArray1 = Util.ConvertIntToBitArray(this.onOff, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            tempBitArray1 = Util.ConvertIntToBitArray(this.beepType, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            
            // 16 bits are written, so the trimmed array becomes 2 bytes and ag is set to 2.
            bool[] newMessageTransferArray = new bool[madeBits];
            Array.Copy(transferArray, 0, newMessageTransferArray, 0, madeBits);
            this.cData = Util.ConvertBitArrayToByteArray(newMessageTransferArray);
            this.ag = this.cData.Length;
        }

        public override void ackUnpack()
        {
            //Result
            Dictionary<byte, string> dicResult = new Dictionary<byte, string>
                                                     {
                                                         { 0, StaticClassInfo.ReturnResult1},
                                                         { 1, StaticClassInfo.ReturnResult2},
                                                     };
            // Only a one-byte reply is decoded; a code other than 0 or 1 sets RtCode but leaves
            // RtMsg as it was.
            if (this.cData != null && this.cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (dicResult.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicResult[this.RtCode];
                }
            }
        }
       
    }
}
