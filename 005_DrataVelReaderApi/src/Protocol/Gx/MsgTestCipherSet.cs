/*
 * Sends a key, given as hex text, in a request and reads a one-byte result. pack converts Cipher
 * to bytes and frames them with a 16-bit byte count. ackUnpack maps codes 0 to 2, where 1 means
 * the key already exists.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestCipherSet : Message
    {
        #region private property
        /// <summary>
        ///  Citicipiens,information of a secret key.
        /// </summary>
        private string cipher;
        #endregion

        #region public property
        /// <summary>
        /// Citicipiens,information of a secret key.
        /// </summary>
        public string Cipher
        {
            get { return cipher; }
            set { cipher = value; }
        }
        #endregion

        public MsgTestCipherSet()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x1A;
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

            //Cypher
            if (!String.IsNullOrEmpty(cipher))
            {
                // Eight hex digits, for example, become four bytes, so the body is the 2-byte
                // count plus those 4 bytes, 6 bytes in all.
                byte[] cipherdata = Util.ConvertHexStringToByteArray(cipher);
                Util.ConvertIntToBitArray((uint)cipherdata.Length, 16).CopyTo(booldata, start);
                start += 16;
                Util.ConvertByteArrayToBitArray(cipherdata).CopyTo(booldata, start);
                start += cipherdata.Length * 8;
            }

            // A null or empty Cipher leaves start at 0, so the request carries no count and no key
            // bytes.
            bool[] bData = new bool[start];
            Array.Copy(booldata, 0, bData, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(bData);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Key already exists." }, { (byte)2, "Other error." } };
            // Replies of any length other than one byte are ignored, and codes above 2 set RtCode
            // without a message.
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
