/*
 * Sends an authentication request made of an optional hex cipher and a type byte, and reads a
 * one-byte result. pack writes the cipher, when present, as a 16-bit byte count plus its bytes,
 * and always appends Type last. ackUnpack maps code 0 to success and 1 to other error.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDeviceAuth : Message
    {
        #region private property
        /// <summary>
        /// Effective when authenticationmodel = 0. Cipher text is 128 bit binary 16 bytes Hex characters, 
        /// the maximum length is 64 Bytes. 
        /// </summary>
        private string cipher;
        /// <summary>
        /// 0-Authenticationwithreader, 1-Authenticationwithreaderandgettingtemporarycertificate, 2-Getreadertemporarycertificate
        /// </summary>
        private byte type;
        #endregion

        #region public property
        /// <summary>
        /// Effective when authenticationmodel = 0. Cipher text is 128 bit binary 16 bytes Hex characters, the maximum length is 64 Bytes.
        /// </summary>
        public string Cipher
        {
            get { return cipher; }
            set { cipher = value; }
        }
        /// <summary>
        /// 0-Authenticationwithreader, 1-Authenticationwithreaderandgettingtemporarycertificate, 2-Getreadertemporarycertificate
        /// </summary>
        public byte Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion

        public MsgTestDeviceAuth()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x1B;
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
                // A 32-digit hex cipher becomes 16 bytes, giving 2 + 16 + 1 = 19 body bytes with
                // the type. Without a cipher, the body is the type byte alone.
                byte[] cipherdata = Util.ConvertHexStringToByteArray(cipher);
                Util.ConvertIntToBitArray((uint)cipherdata.Length, 16).CopyTo(booldata, start);
                start += 16;
                Util.ConvertByteArrayToBitArray(cipherdata).CopyTo(booldata, start);
                start += cipherdata.Length * 8;
            }
            //Type
            Util.ConvertIntToBitArray(type, 8).CopyTo(booldata, start);
            // Type is always written, even when 0, so the body always ends with it and is never
            // empty.
            start += 8;

            bool[] bData = new bool[start];
            Array.Copy(booldata, 0, bData, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(bData);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Other error." } };
            // Only an exactly one-byte reply is decoded; codes above 1 set RtCode but leave RtMsg
            // unchanged.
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
