/*
 * Builds the request with message ID 65 in group 0001. pack writes OnOff, MatchCount, the untagged
 * bytes from CusAction, and then one tagged, length-prefixed block per entry in LsCusMatch.
 * ackUnpack reads a one-byte status reply.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetEasCus : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        byte matchCount;
        public byte MatchCount
        {
            get { return matchCount; }
            set { matchCount = value; }
        }
        ParamEasCusAction cusAction;
        public ParamEasCusAction CusAction
        {
            get { return cusAction; }
            set { cusAction = value; }
        }
        List<ParamEasCusMatch> lsCusMatch;
        public List<ParamEasCusMatch> LsCusMatch
        {
            get { return lsCusMatch; }
            set { lsCusMatch = value; }
        }

        public MsgAppSetEasCus()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 65;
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
            // MatchCount is written as given; pack does not compare it with the number of entries
            // in LsCusMatch.
            Util.ConvertIntToBitArray(matchCount, 8).CopyTo(bitTemp, offset); offset += 8;
            // CusAction bytes go in raw, with no tag or length prefix. When CusAction is null or
            // yields no bytes, nothing is written and the match blocks follow MatchCount directly.
            if (cusAction != null)
            {
                byte[] btemp = cusAction.toBytes();
                if ((btemp != null) && (btemp.Length != 0))
                {
                    Util.ConvertByteArrayToBitArray(btemp).CopyTo(bitTemp, offset); offset += 8 * btemp.Length;
                }
            }
            // Each entry is tagged by its 1-based position. An entry whose toBytes is null or
            // empty still consumes its tag with a zero length, so later entries keep their
            // numbers. For example, two entries of 4 and 0 bytes add (8+16+32) + (8+16) = 80 bits.
            if ((lsCusMatch != null) && (lsCusMatch.Count > 0))
            {
                int matchWhat = 1;
                foreach (ParamEasCusMatch cusMatch in lsCusMatch)
                {
                    byte[] btemp = cusMatch.toBytes();
                    if ((btemp != null) && (btemp.Length != 0))
                    {
                        Util.ConvertIntToBitArray((uint)matchWhat, 8).CopyTo(bitTemp, offset); offset += 8;
                        Util.ConvertIntToBitArray((uint)btemp.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                        Util.ConvertByteArrayToBitArray(btemp).CopyTo(bitTemp, offset); offset += 8 * btemp.Length;
                    }
                    else
                    {
                        Util.ConvertIntToBitArray((uint)matchWhat, 8).CopyTo(bitTemp, offset); offset += 8;
                        Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
                    }
                    matchWhat++;
                }
            }
            // Total size is the sum of the parts above, trimmed to whole bits written. It must fit
            // in BUFFER_SIZE bytes, or CopyTo throws during packing.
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
                {(byte)1, "Failure."}
            };
            // A reply is decoded only when it is exactly one byte; otherwise RtCode and RtMsg keep
            // their prior values.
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
