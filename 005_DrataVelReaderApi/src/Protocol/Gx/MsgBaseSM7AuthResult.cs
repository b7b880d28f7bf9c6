/*
 * Sends authentication values as a body of optional fields (id 0xF0) and reads a one-byte status
 * from the reply. pack writes only the fields that are set, each led by a one-byte tag. Properties
 * must therefore be assigned before pack, and pack must run before toBytes.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSM7AuthResult : Message
    {
        /// <summary>
        /// Auth token 1
        /// </summary>
        private byte[] token1;

        /// <summary>
        /// Auth token 1
        /// </summary>
        public byte[] Token1
        {
            get { return token1; }
            set { token1 = value; }
        }
        /// <summary>
        /// Token 2 authenticate result
        /// </summary>
        private byte token2AuthResult = 0xFF;

        public byte Token2AuthResult
        {
            get { return token2AuthResult; }
            set { token2AuthResult = value; }
        }
        /// <summary>
        /// Encrypted data
        /// </summary>
        private byte[] dataEncry;

        public byte[] DataEncry
        {
            get { return dataEncry; }
            set { dataEncry = value; }
        }
        /// <summary>
        /// SKey Or DKEY
        /// </summary>
        private byte[] key;

        public byte[] Key
        {
            get { return key; }
            set { key = value; }
        }

        public MsgBaseSM7AuthResult()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xF0;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// encode,message constructor
        /// </summary>
        public override void pack()
        {
            // Bit buffer sized to the frame capacity; vp tracks the bits written.
            bool[] v = new bool[BUFFER_SIZE * 8];
            int vp = 0;
            // Tag 1 is followed directly by the token bytes, with no length field.
            if (null != token1 && 0 != token1.Length)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertByteArrayToBitArray(token1).CopyTo(v, vp); vp += (8 * token1.Length);
            }
            // 0xFF marks the result as unset, so a result of 0xFF itself is never sent.
            if (0xFF != token2AuthResult)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(token2AuthResult, 8).CopyTo(v, vp); vp += 8;
            }
            // Tags 3 and 4 each carry a 16-bit length before their bytes.
            if (null != dataEncry && 0 != dataEncry.Length)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray((uint)dataEncry.Length, 16).CopyTo(v, vp); vp += 16;
                Util.ConvertByteArrayToBitArray(dataEncry).CopyTo(v, vp); vp += (8 * dataEncry.Length);
            }
            if (null != key && 0 != key.Length)
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray((uint)key.Length, 16).CopyTo(v, vp); vp += 16;
                Util.ConvertByteArrayToBitArray(key).CopyTo(v, vp); vp += (8 * key.Length);
            }
            // Example: result 0x00 plus a 16-byte key gives 02 00, then 04, a 16-bit length of 16
            // and the 16 key bytes, so m = 2 + 1 + 2 + 16 = 21.
            bool[] r = new bool[vp];
            System.Array.Copy(v, 0, r, 0, vp);
            cData = Util.ConvertBitArrayToByteArray(r);
            m = cData.Length;

        }
        /// <summary>
        /// return parameter setting result
        /// </summary>
        public override void ackUnpack()
        {
            // Only codes 0x00 and 0x01 have text; any other code is stored in RtCode while RtMsg
            // keeps its earlier value.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Error.");

            // Any non-empty body is accepted here, and only its first byte is read.
            if (cData != null && 0 != cData.Length)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
            }
        }

    }
}
