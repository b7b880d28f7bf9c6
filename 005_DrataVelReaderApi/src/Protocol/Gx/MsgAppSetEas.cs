/*
 * Builds the request with message ID 63 in group 0001. pack writes four fixed fields: OnOff, Area,
 * MatchStart, and then the match data and match mask, each with a 16-bit length prefix. After
 * these come optional tagged fields: tag 1 for MatchAction, tag 2 for UnMatchAction, tag 3 for
 * GpiTriggerTimeOut and tag 4 for GpiTimeoutAction. The two numeric options use MaxValue as "not
 * set" and are left out when unset. The hex-string setters keep the byte-array fields in step, and
 * ackUnpack reads a one-byte status reply.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetEas : Message
    {
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        byte area;
        public byte Area
        {
            get { return area; }
            set { area = value; }
        }
        ushort matchStart;
        public ushort MatchStart
        {
            get { return matchStart; }
            set { matchStart = value; }
        }
        string sMatchData;
        public string SMatchData
        {
            get { return sMatchData; }
            set
            {
                // The raw string is stored first and the byte form is derived from it. A null or
                // empty string leaves BMatchData as it was. A conversion exception is swallowed,
                // which also leaves BMatchData as it was while SMatchData still holds the new
                // text.
                sMatchData = value;
                try
                {
                    if (!string.IsNullOrEmpty(sMatchData))
                    {
                        this.bMatchData = Util.ConvertHexStringToByteArray(sMatchData);
                    }
                }
                catch (Exception e) { }
            }
        }
        /// <summary>
        /// pack reads only this byte form, never SMatchData. Assigning BMatchData directly bypasses
        /// the hex conversion, and the two properties can then disagree.
        /// </summary>
        byte[] bMatchData;
        public byte[] BMatchData
        {
            get { return bMatchData; }
            set { bMatchData = value; }
        }
        string sMatchMask;
        public string SMatchMask
        {
            get { return sMatchMask; }
            set
            {
                sMatchMask = value;
                try
                {
                    // Same rules as SMatchData: empty input or a failed conversion keeps the
                    // previous BMatchMask.
                    if (!string.IsNullOrEmpty(sMatchMask))
                    {
                        this.bMatchMask = Util.ConvertHexStringToByteArray(sMatchMask);
                    }
                }
                catch (Exception e) { }
            }
        }
        byte[] bMatchMask;
        public byte[] BMatchMask
        {
            get { return bMatchMask; }
            set { bMatchMask = value; }
        }
        ParamEasAction matchAction;
        public ParamEasAction MatchAction
        {
            get { return matchAction; }
            set { matchAction = value; }
        }
        ParamEasAction unMatchAction;
        public ParamEasAction UnMatchAction
        {
            get { return unMatchAction; }
            set { unMatchAction = value; }
        }
        /// <summary>
        /// ushort.MaxValue marks this option as unset, so pack omits tag 3. That means 65535 itself
        /// can never be sent.
        /// </summary>
        ushort gpiTriggerTimeOut = ushort.MaxValue;
        public ushort GpiTriggerTimeOut
        {
            get { return gpiTriggerTimeOut; }
            set { gpiTriggerTimeOut = value; }
        }
        /// <summary>
        /// byte.MaxValue marks this option as unset, so 255 is never sent and tag 4 is skipped by
        /// default.
        /// </summary>
        byte gpiTimeoutAction = byte.MaxValue;
        public byte GpiTimeoutAction
        {
            get { return gpiTimeoutAction; }
            set { gpiTimeoutAction = value; }
        }

        public MsgAppSetEas()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 63;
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
            Util.ConvertIntToBitArray(area, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(matchStart, 16).CopyTo(bitTemp, offset); offset += 16;

            // Null and empty arrays are encoded the same way, as a 16-bit length of 0 with no data
            // bytes. The field therefore never disappears from the layout.
            if ((bMatchData != null) && (bMatchData.Length != 0))
            {
                Util.ConvertIntToBitArray((uint)bMatchData.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                Util.ConvertByteArrayToBitArray(bMatchData).CopyTo(bitTemp, offset); offset += 8 * bMatchData.Length;
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
            }

            if ((bMatchMask != null) && (bMatchMask.Length != 0))
            {
                Util.ConvertIntToBitArray((uint)bMatchMask.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                Util.ConvertByteArrayToBitArray(bMatchMask).CopyTo(bitTemp, offset); offset += 8 * bMatchMask.Length;
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
            }

            // A null MatchAction drops tag 1 entirely. A non-null action whose toBytes gives null
            // or empty still writes tag 1 with a zero length.
            if (matchAction != null)
            {
                byte[] btemp = matchAction.toBytes();
                if ((btemp != null) && (btemp.Length != 0))
                {
                    // Each tagged block is an 8-bit tag, a 16-bit byte length and the bytes. For
                    // example, a 3-byte action adds 8+16+24 = 48 bits.
                    Util.ConvertIntToBitArray(1, 8).CopyTo(bitTemp, offset); offset += 8;
                    Util.ConvertIntToBitArray((uint)btemp.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                    Util.ConvertByteArrayToBitArray(btemp).CopyTo(bitTemp, offset); offset += 8 * btemp.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray(1, 8).CopyTo(bitTemp, offset); offset += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
                }
            }

            // Same encoding as MatchAction, under tag 2.
            if (unMatchAction != null)
            {
                byte[] btemp = unMatchAction.toBytes();
                if ((btemp != null) && (btemp.Length != 0))
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(bitTemp, offset); offset += 8;
                    Util.ConvertIntToBitArray((uint)btemp.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                    Util.ConvertByteArrayToBitArray(btemp).CopyTo(bitTemp, offset); offset += 8 * btemp.Length;
                }
                else
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(bitTemp, offset); offset += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
                }
            }

            // Tagged options come after the fixed fields, in tag order 1 to 4. With all defaults
            // and no data or mask, the payload is 8+8+16+16+16 = 64 bits, or 8 bytes. Setting
            // GpiTriggerTimeOut to 500 adds 24 bits, for 11 bytes.
            if (gpiTriggerTimeOut != ushort.MaxValue)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(gpiTriggerTimeOut, 16).CopyTo(bitTemp, offset); offset += 16;
            }
            if (gpiTimeoutAction != byte.MaxValue)
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(gpiTimeoutAction, 8).CopyTo(bitTemp, offset); offset += 8;
            }

            // Keeps only the bits actually written. If the payload exceeds BUFFER_SIZE bytes, the
            // earlier CopyTo calls throw before this point.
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
            // A reply is read only when it is exactly one byte. Unknown codes set RtCode and leave
            // RtMsg unchanged.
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
