/*
 * Builds the buzzer on/off request (message id 30), a one-byte payload that holds only the switch
 * value, and decodes the one-byte result of its reply. Unlike the beep configuration message, it
 * sends no beep type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetBeepOnOff : Message
    {
         /// <summary>
         /// Sent as a single byte; pack writes any byte value, not only 0 or 1.
         /// </summary>
         private byte onOff ;
         /// <summary>
         /// 使用或者不使用蜂鸣器功能相应的开关值： （注：8位无符号， 0-关闭；1-打开）
         /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public MsgAppSetBeepOnOff()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;  
            msgType.msgId = 30; 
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
            BitArray tempBitArray1 = Util.ConvertIntToBitArray(this.onOff, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            
            // 8 bits are written, so cData is 1 byte and ag becomes 1.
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
            // A null reply, or a reply of any length other than one byte, leaves RtCode and RtMsg
            // as they were.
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
