/*
 * Holds the device's reply describing its external EAS trigger setup and parses it into fields.
 * The constructor sets the message type and an empty payload length, and pack adds nothing, so the
 * request carries no parameters. After a reply arrives, ackUnpack reads the payload in order: a
 * switch byte, a match-count byte, an optional four-byte action block, then any number of
 * length-prefixed match entries. RtCode is set to 0 only when the reply payload is non-empty.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取外部EAS触发布放设备状态
    /// </summary>
    public class MsgAppGetEasCus:Message
    {
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private byte matchCount;

        public byte MatchCount
        {
            get { return matchCount; }
            set { matchCount = value; }
        }
        /// <summary>
        /// Stays null when the reply holds only the two header bytes, because the action block is
        /// parsed only if bytes remain after them.
        /// </summary>
        private ParamEasCusAction cusAction;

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

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetEasCus()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 66;
                // m is the payload length; it stays 0 here because pack writes no payload.
                this.m = 0;
            }
            catch
            {
                 
            }
        }

        /// <summary>
        /// pack params
        /// </summary>
        public override void pack()
        {
        }

        /// <summary>
        ///  unpack params
        /// </summary>
        public override void ackUnpack()
        {
            if ((this.cData != null) && (this.cData.Length != 0))
            {
                int start = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(this.cData);
                onOff = (byte)Util.CalculateVal(ref ba, ref start, 8);
                matchCount = (byte)Util.CalculateVal(ref ba, ref start, 8);
                // start is a bit offset, so start / 8 is the next unread byte; after the two
                // header bytes it is 2.
                if ((start / 8) < this.cData.Length)
                {
                    byte[] cAction = new byte[3+1];
                    // The action block is copied straight from cData. Array.Copy does not move the
                    // bit cursor, so the next line advances start by 32 bits (4 bytes × 8) by
                    // hand.
                    Array.Copy(this.cData, start / 8, cAction, 0, cAction.Length);
                    start += 8 * cAction.Length;
                    cusAction = new ParamEasCusAction(cAction);
                }
                // Each remaining entry is a reserve byte, a 16-bit length and that many body
                // bytes. Example: an entry with length 5 takes 1 + 2 + 5 = 8 bytes. The loop is
                // bounded by the payload length, not by matchCount.
                while ((start / 8) < this.cData.Length)
                {
                    int reserve = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    int returnLen = (int)(ushort)Util.CalculateVal(ref ba, ref start, 16);
                    // A zero-length entry consumes only its three header bytes and adds nothing to
                    // the list.
                    if (returnLen > 0)
                    {
                        byte[] bCusMatch = new byte[returnLen];
                        Array.Copy(this.cData, start / 8, bCusMatch, 0, returnLen);
                        start += 8 * returnLen;
                        ParamEasCusMatch cusMatch = new ParamEasCusMatch(bCusMatch);
                        // The list is created only when it is null. With no non-empty entries it
                        // stays null, and a second unpack on the same object appends to the
                        // existing entries.
                        if (lsCusMatch == null)
                        {
                            lsCusMatch = new List<ParamEasCusMatch>();
                        }
                        lsCusMatch.Add(cusMatch);
                    }
 
                }
                this.RtCode = 0;
            }
        }
    }
}
