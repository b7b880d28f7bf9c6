/*
 * Builds the alarm-output request (message id 35), which names the GPO to drive and how long to
 * hold it, and decodes the one-byte result of its reply. pack writes gpoIndex then keepTime into
 * cData, giving a fixed 3-byte payload, and sets ag to that length. ackUnpack maps results 0 and 1
 * to messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetAlarmPerform : Message
    {
        private byte gpoIndex;
        /// <summary>
        /// GPO实例。只支持GPO端口编号
        /// </summary>
        public byte GpoIndex
        {
            get { return gpoIndex; }
            set { gpoIndex = value; }
        }
        /// <summary>
        /// pack writes this in full as 16 bits; the setter does not limit it to the range given in
        /// the summary.
        /// </summary>
        private UInt16 keepTime;

        /// <summary>
        /// 保持时间（16位无符号，单位秒，范围：0-30.876秒，1代表：1秒，最大30）
        /// 
        /// 报警的持续时间。如果为0则需要调用停止报警Api终止报警
        /// </summary>
        public UInt16 KeepTime
        {
            get { return keepTime; }
            set { keepTime = value; }
        }

         public MsgAppSetAlarmPerform()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;
            msgType.msgId = 35; 
            this.ag = 0;
            }
            catch(Exception e)
            {
            }
        }

        public override void pack()
        {
            bool[] transferArray = new bool[Message.BUFFER_SIZE * 8];
            int madeBits = 0;
            // Field order is gpoIndex (8 bits) then keepTime (16 bits), 24 bits in all, so cData
            // is 3 bytes and ag is 3.
            BitArray tempBitArray1 = Util.ConvertIntToBitArray(this.gpoIndex, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            tempBitArray1 = Util.ConvertIntToBitArray(this.keepTime, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            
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
                                                         { 1, StaticClassInfo.ReturnResult5},
                                                     };
            // A reply of any length other than one byte is ignored. Here result 1 maps to
            // ReturnResult5, not the ReturnResult2 used by the beep and LED messages.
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
