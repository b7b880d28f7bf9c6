/*
 * Sends a signed DC bias parameter and an option byte, and reads a one-byte save result. The body
 * is always two bytes, Param then OptionType, and ackUnpack maps codes 0 to 2.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDCbias : Message
    {
        #region private property
        private SByte param;
        private byte optionType;
        #endregion

        #region public property
        /// <summary>
        /// the parameters for searching the best dc bias.
        /// </summary>
        public SByte Param
        {
            get { return param; }
            set { param = value; }
        }
        /// <summary>
        /// no determination 
        /// </summary>
        public byte OptionType
        {
            get { return optionType; }
            set { optionType = value; }
        }
        #endregion

        public MsgTestDCbias()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x01;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {
            bool[] booldata = new bool[Message.BUFFER_SIZE * 8];
            int start = 0;

            // The cast to Byte keeps the two's-complement bits, so a Param of -3 is sent as 253
            // (0xFD) and 127 as 0x7F.
            Util.ConvertIntToBitArray((Byte)param, 8).CopyTo(booldata, start);
            start += 8;
            Util.ConvertIntToBitArray(optionType, 8).CopyTo(booldata, start);
            start += 8;

            bool[] data = new bool[start];
            Array.Copy(booldata, 0, data, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(data);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            // Code 1 reports a failed save. Codes of 3 and up set RtCode with no message, and a
            // reply of any length other than one byte is ignored.
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Save failure." }, { (byte)2, "Other error." } };
            if (null != cData && cData.Length == 0x01)
            {
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }
            }
        }
        #endregion
    }
}
