/*
 * Reads or sets the GPS switch. pack writes the RwType byte and, only when RwType is 1, a tag byte
 * 1 followed by the OnOff byte. ackUnpack maps the first reply byte to RtCode and RtMsg. For
 * replies of three or more bytes, it also takes OnOff from the third byte. The constructor sets
 * mt_8_11 "0001" and msgId 76.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// GPS开关（单播）
    /// </summary>
    public class MsgAppGps : Message
    {
        /// <summary>
        /// 读写
        /// </summary>
        private byte rwType = 0;
        /// <summary>
        /// 开关
        /// </summary>
        private byte onOff = 0;
        /// <summary>
        /// 读写
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        /// <summary>
        /// 开关
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGps()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 76;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;

            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, offset);
            offset += 8;
            // Any RwType other than 1 sends only that one byte. With RwType 1 and OnOff 1 the body
            // is 3 bytes: 1, 1, 1.
            if (1 == rwType)
            {
                // The constant 1 is the parameter tag placed before the switch value; the reply
                // carries the same layout after its result code.
                Util.ConvertIntToBitArray(1, 8).CopyTo(bits, offset);
                offset += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, offset);
                offset += 8;
            }
            bool[] a = new bool[offset];
            Array.Copy(bits, 0, a, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(a);
            this.m = this.cData.Length;

        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // The code table is rebuilt on every call. A code outside it is still stored in
            // RtCode, but RtMsg keeps its previous text.
            Dictionary<byte, String> paramRetCode = new Dictionary<byte, String> { {0, "Success."},
                                                                                  {1, "Other error."},
                                                                                };
            if (cData != null && cData.Length != 0)
            {
                this.RtCode = cData[0];
                if (paramRetCode.ContainsKey(this.RtCode))
                {
                    this.RtMsg = paramRetCode[this.RtCode];
                }
                // One- and two-byte replies carry only the result code. Three or more bytes are
                // read as code, tag, value.
                if (cData.Length >= 3)
                {
                    int offset = 0;
                    BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                    // This skips the result-code byte. The next read consumes the tag byte without
                    // comparing its value, so the third byte becomes OnOff whatever tag precedes
                    // it.
                    offset += 8;
                    Util.CalculateVal(ref dataBits, ref offset, 8);
                    this.onOff = (byte)Util.CalculateVal(ref dataBits, ref offset, 8);
                }
            }
        }
        #endregion
    }
}
