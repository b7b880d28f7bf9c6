/*
 * Builds the restore-defaults request (message id 20), whose payload is only the 32-bit check
 * code, and reads the one-byte result of its reply. pack serializes checkCode into cData and sets
 * ag to its length. ackUnpack maps result codes 0 and 1 to their messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppRestoreDefault : Message
    {
        /// <summary>
        /// Sent unchanged by pack, so the initial value goes out unless CheckCode is changed first.
        /// </summary>
        private uint checkCode = 0x5AA5A55A;
        /// <summary>
        /// 固定参数端校验码 0x5AA5A55A
        /// </summary>
        public uint CheckCode
        {
            get { return checkCode; }
            set { checkCode = value; }
        }

        public MsgAppRestoreDefault()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;  
            msgType.msgId = 20;
            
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
            // Always 32 bits, so cData is 4 bytes and ag is 4.
            BitArray tempBitArray1 = Util.ConvertIntToBitArray(this.checkCode, 32);
            tempBitArray1.CopyTo(transferArray, madeBits);
			madeBits += 32;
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
            // Only a reply of exactly one byte is read; a null, empty or longer reply leaves
            // RtCode and RtMsg unchanged.
            if (this.cData != null && this.cData.Length == 1)
            {
                //1 byte without data
                this.RtCode = cData[0];
                if (dicResult.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicResult[this.RtCode];
                }
            }
        }
        
    }
}
