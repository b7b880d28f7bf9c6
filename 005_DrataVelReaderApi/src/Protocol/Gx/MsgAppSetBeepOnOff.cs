/*
 * Builds and reads the request with message ID 30 in group 0001. Its payload is the single 8-bit
 * OnOff value. pack fills cData and sets m to its length, and ackUnpack turns a one-byte reply
 * into RtCode and RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetBeepOnOff : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public MsgAppSetBeepOnOff()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 30;
                this.m = 0;//control message
            }
            catch (Exception ex)
            {
                return;
            }
        }
        public override void pack()
        {
            // Bits are gathered in an oversized scratch array and then trimmed to offset. With one
            // 8-bit field, cData ends up 1 byte long and m is 1.
            bool[] bitTemp = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(bitTemp, offset); offset += 8;

            bool[] bitData = new bool[offset];
            Array.Copy(bitTemp, 0, bitData, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(bitData);
            this.m = this.cData.Length;
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgDic = new Dictionary<byte, string>()
            {
                {(byte)0, "Success."},
                {(byte)1, "Other error."}
            };
            // Only a reply of exactly one byte is read. Any other length leaves RtCode and RtMsg
            // as they were, and an unmapped code sets RtCode only.
            if ((cData != null) && (cData.Length == 1))
            {
                this.RtCode = cData[0];
                if (rtMsgDic.ContainsKey(this.RtCode))
                {
                    this.RtMsg = rtMsgDic[this.RtCode];
                }
            }
        }
    }
}
