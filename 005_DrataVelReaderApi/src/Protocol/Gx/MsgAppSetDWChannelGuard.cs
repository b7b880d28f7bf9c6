/*
 * Serializes the request with message ID 69 in group 0001 as a fixed sequence of fields. The
 * sequence is OnOff, Cycle, Timeout, a length-prefixed ASCII LsUrl, InGpiIndex, OutGpiIndex,
 * InOutTimeout and a length-prefixed ASCII ChannelNo. pack writes them in that order with no tags,
 * so the receiver depends on position alone. ackUnpack reads a one-byte status reply. LsUrl and
 * ChannelNo must be non-null before pack, because their Length is read directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetDWChannelGuard : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        ushort cycle;
        public ushort Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }
        ushort timeout;
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        string lsUrl;
        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }
        byte inGpiIndex;
        public byte InGpiIndex
        {
            get { return inGpiIndex; }
            set { inGpiIndex = value; }
        }
        byte outGpiIndex;
        public byte OutGpiIndex
        {
            get { return outGpiIndex; }
            set { outGpiIndex = value; }
        }
        ushort inOutTimeout;
        public ushort InOutTimeout
        {
            get { return inOutTimeout; }
            set { inOutTimeout = value; }
        }
        string channelNo;
        public string ChannelNo
        {
            get { return channelNo; }
            set { channelNo = value; }
        }
        public MsgAppSetDWChannelGuard()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 69;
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
            // Field order and widths here form the wire layout; reordering or resizing any line
            // shifts every later field.
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(cycle, 16).CopyTo(bitTemp, offset); offset += 16;
            Util.ConvertIntToBitArray(timeout, 16).CopyTo(bitTemp, offset); offset += 16;
            // The 16-bit prefix is the character count. Encoding.ASCII emits one byte per
            // character, with non-ASCII replaced by '?', so it matches the bytes written next.
            Util.ConvertIntToBitArray((uint)lsUrl.Length, 16).CopyTo(bitTemp, offset); offset += 16;
            byte[] tempLsUrl = Encoding.ASCII.GetBytes(lsUrl);
            // offset advances by the encoded byte count times 8, keeping it aligned with the bits
            // just copied.
            Util.ConvertByteArrayToBitArray(tempLsUrl).CopyTo(bitTemp, offset); offset += tempLsUrl.Length * 8;
            Util.ConvertIntToBitArray(inGpiIndex, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(outGpiIndex, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(inOutTimeout, 16).CopyTo(bitTemp, offset); offset += 16;
            Util.ConvertIntToBitArray((uint)channelNo.Length, 16).CopyTo(bitTemp, offset); offset += 16;
            byte[] tempChannelNo = Encoding.ASCII.GetBytes(channelNo);
            Util.ConvertByteArrayToBitArray(tempChannelNo).CopyTo(bitTemp, offset); offset += tempChannelNo.Length * 8;

            // Trimming example: LsUrl "abc" and ChannelNo "1" give 8+16+16+16+24+8+8+16+16+8 = 136
            // bits. That makes cData 17 bytes and m 17.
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
            // A reply is decoded only when it is exactly one byte. Codes outside 0 and 1 set
            // RtCode without touching RtMsg.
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
