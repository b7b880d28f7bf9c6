/*
 * Builds the read-or-write request for a block of device settings and parses the reply back into
 * the same fields. Callers set RwType and, when it is 1, any of OnOff, Cipher and the three server
 * URLs. pack writes RwType and then one tagged entry for each field that holds a value, storing
 * the bytes in cData and their count in m. ackUnpack reads the status byte into RtCode and RtMsg,
 * then walks the tagged entries that follow and overwrites the matching fields. After a reply, the
 * properties therefore hold the values the device sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

// ±£»¤·½°¸ÉèÖÃ
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppDeviceManager : Message
    {
        private byte rwType; // ¿ª¹Ø×´Ì¬¹æ¶¨
        /// <summary>
        /// 0xFF marks OnOff as not set: while it holds 0xFF, pack leaves out the tag 1 entry. Any
        /// other value is sent. A reply containing tag 1 overwrites this field.
        /// </summary>
        private byte onOff = 0xFF; // 0x01¿ªÆô£¬0x00¹Ø±Õ
        private string cipher; // ×Ö·û´®	ÆäÓàÇé¿ö£ºÖ»ÓÐµ±ON/OFFÖÆÎª¹ØÏµÍ³Ê±£¬ÏµÍ³ÓÃ´Ë½øÐÐ¿ªÆôÑéÖ¤
        private string mainServerUrl;//	×Ö·û´®	
        private string backServerUrl1;//	×Ö·û´®	
        private string backServerUrl2;//	×Ö·û´®

        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }


        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public string Cipher
        {
            get { return cipher; }
            set { cipher = value; }
        }


        public string MainServerUrl
        {
            get { return mainServerUrl; }
            set { mainServerUrl = value; }
        }

        public string BackServerUrl1
        {
            get { return backServerUrl1; }
            set { backServerUrl1 = value; }
        }





        public string BackServerUrl2
        {
            get { return backServerUrl2; }
            set { backServerUrl2 = value; }
        }


        public MsgAppDeviceManager()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 101;//0x65;
                m = 0;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Entries are written into a scratch bit array of 8 * BUFFER_SIZE bits and then trimmed to
        /// currPos bits, so the whole payload must fit in BUFFER_SIZE bytes. The order is fixed:
        /// the RwType byte first, then tags 1 to 5 for whichever fields are set. Tag numbers are 1
        /// OnOff, 2 Cipher, 3 MainServerUrl, 4 BackServerUrl1, 5 BackServerUrl2, and ackUnpack
        /// reads the same numbers back.
        /// </summary>
        public override void pack()
        {

            bool[] data = new bool[8 * BUFFER_SIZE];
            int currPos = 0;
            Utils.Util.ConvertIntToBitArray(rwType, 8).CopyTo(data, currPos);
            currPos = currPos + 8;
            // Only RwType 1 carries entries. Any other value sends the single RwType byte; for
            // example, RwType 0 gives a one-byte payload and m = 1.
            if (1 == rwType)
            {
                if (0xFF != onOff)
                {
                    Utils.Util.ConvertIntToBitArray(1, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray(onOff, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                }
                // Each string entry is a tag byte, a 16-bit length, then the ASCII bytes; null or
                // empty strings are skipped entirely. Example: RwType 1, OnOff 1 and Cipher "ab"
                // pack to 1 + 2 + (1 + 2 + 2) = 8 bytes, which is 64 bits.
                if (!string.IsNullOrEmpty(cipher))
                {
                    Utils.Util.ConvertIntToBitArray(2, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    // The length written is the character count. For ASCII text this equals the
                    // number of bytes that follow, which ackUnpack copies using this length.
                    Utils.Util.ConvertIntToBitArray((uint)cipher.Length, 16).CopyTo(data, currPos);
                    currPos = currPos + 16;
                    byte[] str = System.Text.Encoding.ASCII.GetBytes(cipher);
                    Utils.Util.ConvertByteArrayToBitArray(str).CopyTo(data, currPos);
                    currPos += str.Length * 8;
                }
				 if (!string.IsNullOrEmpty(mainServerUrl))
                {
                    Utils.Util.ConvertIntToBitArray(3, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray((uint)mainServerUrl.Length, 16).CopyTo(data, currPos);
                    currPos = currPos + 16;
                    byte[] str = System.Text.Encoding.ASCII.GetBytes(mainServerUrl);
                    Utils.Util.ConvertByteArrayToBitArray(str).CopyTo(data, currPos);
                    currPos += str.Length * 8;
                }
				 if (!string.IsNullOrEmpty(backServerUrl1))
                {
                    Utils.Util.ConvertIntToBitArray(4, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray((uint)backServerUrl1.Length, 16).CopyTo(data, currPos);
                    currPos = currPos + 16;
                    byte[] str = System.Text.Encoding.ASCII.GetBytes(backServerUrl1);
                    Utils.Util.ConvertByteArrayToBitArray(str).CopyTo(data, currPos);
                    currPos += str.Length * 8;
                }
				 if (!string.IsNullOrEmpty(backServerUrl2))
                {
                    Utils.Util.ConvertIntToBitArray(5, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray((uint)backServerUrl2.Length, 16).CopyTo(data, currPos);
                    currPos = currPos + 16;
                    byte[] str = System.Text.Encoding.ASCII.GetBytes(backServerUrl2);
                    Utils.Util.ConvertByteArrayToBitArray(str).CopyTo(data, currPos);
                    currPos += str.Length * 8;
                }
                
            }

            // Trimming to currPos keeps the unused tail of the scratch buffer out of cData, so m
            // equals the real payload byte count.
            bool[] fin = new bool[currPos];
            System.Array.Copy(data, 0, fin, 0, currPos);
            cData = Utils.Util.ConvertBitArrayToByteArray(fin);
            m = cData.Length;

        }
        /// <summary>
        /// The reply is a status byte followed by optional tag entries in the same format pack
        /// writes. Any field whose tag is absent keeps its current value, including values that
        /// were set for the request.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtDict = new Dictionary<byte, string>() { 
                                                                                        { 0x00, "Success."}, 
                                                                                        { 0x01, "Other error."}
                                                                                      };
            if (cData != null && cData.Length != 0)
            {
                this.RtCode = cData[0];
                if (rtDict.ContainsKey(RtCode))
                {
                    RtMsg = rtDict[RtCode];
                }
                // Entries are parsed only when at least three bytes arrive: the status byte plus a
                // tag and its smallest value. currentPos starts at bit 8 so that the status byte
                // is skipped.
                if (cData.Length >= 3)
                {
                    BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                    int currentPos = 8;
                    // The loop runs while the byte under currentPos lies inside cData. Each
                    // CalculateVal call takes the next field of the given bit width, and the
                    // currentPos / 8 copy offsets below rely on it advancing past that field.
                    while ((currentPos / 8) < cData.Length)
                    {
                        int name = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                        // A tag outside 1 to 5 matches no case, so only its byte is consumed and
                        // the following byte is read as the next tag.
                        switch (name)
                        {
                            case 1:
                                onOff = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                                break;
							case 2:
                                  // A zero length stores nothing and leaves Cipher unchanged.
                                  // Otherwise the text bytes are copied straight from cData at the
                                  // current byte offset, and currentPos is moved past them by
                                  // hand. Tags 3 to 5 below use the same pattern.
                                  int clen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                                if (clen > 0)
                                   {
                                     byte[] cbuf = new byte[clen];
                                     Array.Copy(cData, currentPos / 8, cbuf, 0, clen);
                                     cipher = Encoding.ASCII.GetString(cbuf);
                                     currentPos = currentPos + (clen * 8);
                                    }
                                break;
                            case 3:
                                int mlen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                                   if (mlen > 0)
                                   {
                                     byte[] mbuf = new byte[mlen];
                                     Array.Copy(cData, currentPos / 8, mbuf, 0, mlen);
                                     mainServerUrl = Encoding.ASCII.GetString(mbuf);
                                     currentPos = currentPos + (mlen * 8);
                                    }
                                break;
                            case 4:
                                int b1len = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                                   if (b1len > 0)
                                   {
                                     byte[] b1buf = new byte[b1len];
                                     Array.Copy(cData, currentPos / 8, b1buf, 0, b1len);
                                     backServerUrl1 = Encoding.ASCII.GetString(b1buf);
                                     currentPos = currentPos + (b1len * 8);
                                    }
                                break;
                            case 5:
                                int b2len = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                                   if (b2len > 0)
                                   {
                                     byte[] b2buf = new byte[b2len];
                                     Array.Copy(cData, currentPos / 8, b2buf, 0, b2len);
                                     backServerUrl2 = Encoding.ASCII.GetString(b2buf);
                                     currentPos = currentPos + (b2len * 8);
                                    }
                                break;
                        }
                    }
                }
            }
        }
        
    }
}
