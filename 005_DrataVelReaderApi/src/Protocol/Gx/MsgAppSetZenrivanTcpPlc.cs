/*
 * Builds the request with message ID 71 in group 0001. pack writes OnOff and, only when
 * ReadTimeout has been changed from its ushort.MaxValue default, a tag-1 field holding ReadTimeout
 * as 16 bits. ackUnpack turns a one-byte reply into RtCode and RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetZenrivanTcpPlc : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// The MaxValue default marks the timeout as unset, so 65535 is never transmitted.
        /// </summary>
        ushort readTimeout = ushort.MaxValue;
        public ushort ReadTimeout
        {
            get { return readTimeout; }
            set { readTimeout = value; }
        }
        public MsgAppSetZenrivanTcpPlc()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 71;
                this.m = 0;//control message
            }
            catch (Exception ex)
            {
                return;
            }
        }
        public override void pack()
        {
            bool[] bitTemp = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(bitTemp, offset); offset += 8;
            // The optional field is an 8-bit tag 1 followed by the 16-bit value. With the default,
            // the payload is just 1 byte. Setting ReadTimeout to 300 makes it 8+8+16 = 32 bits, or
            // 4 bytes.
            if (readTimeout != ushort.MaxValue)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(readTimeout, 2 * 8).CopyTo(bitTemp, offset); offset += 2 * 8;
            }
            // Trims the scratch buffer to the bits written; m then equals the payload byte count
            // of 1 or 4.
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
                {(byte)1, "other error."}
            };
            // Only an exactly one-byte reply is decoded; unknown codes leave RtMsg unchanged.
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
