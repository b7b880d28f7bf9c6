/*
 * Builds the TCP-PLC protocol setting request (message id 71) and reads the result of its reply.
 * pack always writes onOff. Only when readTimeout differs from 65535 does it append a literal 1
 * and the 16-bit timeout. ackUnpack decodes a one-byte result and maps result 1 to ReturnResult7.
 * The initial value 65535 therefore means the timeout is left out of the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 用于设置/读取CYKEO-TCP-PLC协议属性的相关信息（注：该协议不同于《GX101X99X2200S系列标签读写模块系统通讯协议》）
    /// </summary>
    public class MsgAppSetZenrivanTcpPlc : Message
    {
        private byte onOff;
        /// <summary>
        /// 使用或者不使用CYKEO-TCP-PLC协议的开关值：其值必须设置为以下所述之一
        /// 0 – 关闭
        /// 1 – （默认值）打开
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// 65535 marks an unset timeout: pack skips the timeout section for it, so setting 65535
        /// explicitly sends the same request as never setting it.
        /// </summary>
        private UInt16 readTimeout = 65535;
        /// <summary>
        /// 接收命令包的超时时间，读命令① 指令数据包设置的触发时间为该值，单位为毫秒。该数值未设置或设置为0时，当系统接收到命令后就立即进行读标签；该数值在65535以内时，若未接收到命令不会进行读标签；该数值在65535以上时，是指一直读标签直到超过65535毫秒（除非检测到标签离开，或者系统接收到除读命令以外的其他任何命令）
        /// </summary>
        public ushort ReadTimeout
        {
            get { return readTimeout; }
            set { readTimeout = value; }
        }

        public MsgAppSetZenrivanTcpPlc()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;
            msgType.msgId = 71; 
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
            BitArray tempBitArray1;
            tempBitArray1 = Util.ConvertIntToBitArray(this.onOff, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            // Example: readTimeout 500 gives 8+8+16 = 32 bits (4 bytes: onOff, the literal 1, then
            // the timeout); readTimeout 65535 gives 8 bits (1 byte). A value of 0 is still sent.
            if (this.readTimeout != 65535)
            {
                tempBitArray1 = Util.ConvertIntToBitArray(1, 8);
                tempBitArray1.CopyTo(transferArray, madeBits);
                madeBits += 8;
                tempBitArray1 = Util.ConvertIntToBitArray(this.readTimeout, 16);
                tempBitArray1.CopyTo(transferArray, madeBits);
                madeBits += 16;
            }
            
            // Trim to the bits written so that ag matches the chosen layout, 1 or 4 bytes.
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
                                                         { 1, StaticClassInfo.ReturnResult7},
                                                     };
            // Only a one-byte reply is decoded; any other length leaves RtCode and RtMsg
            // untouched.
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
