/*
 * Builds and reads one control request, message ID 31 in type group 0001. pack writes OnOff and
 * then BeepType as 8-bit fields into cData and sets m to its byte length. ackUnpack reads a
 * one-byte reply into RtCode and RtMsg. Set both properties before calling pack, since each call
 * overwrites cData and m.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetBeep : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        byte beepType;
        public byte BeepType
        {
            get { return beepType; }
            set { beepType = value; }
        }

        public MsgAppSetBeep()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 31;
                this.m = 0;//control message
            }
            catch (Exception ex)
            {
                return;
            }
        }
        public override void pack()
        {
            // Scratch bit buffer sized for the largest payload; only the first offset bits are
            // kept. Here offset ends at 16, so cData is 2 bytes and m becomes 2.
            bool[] bitTemp = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(beepType, 8).CopyTo(bitTemp, offset); offset += 8;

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
            // A reply that is null or not exactly one byte leaves RtCode and RtMsg unchanged. A
            // code other than 0 or 1 sets RtCode but keeps whatever RtMsg held before.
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
