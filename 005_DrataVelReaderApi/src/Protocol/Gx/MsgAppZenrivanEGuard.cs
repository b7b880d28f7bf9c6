/*
 * Builds a read-or-write request for a set of in/out counting parameters and parses counters from
 * the reply. With RwType 1, pack adds tag 1 for InoutType and tag 2 for ClearCount, each only when
 * it is not 0xFF. ackUnpack reads the status byte into RtCode and RtMsg, then walks tagged entries
 * that fill InoutType and the two 32-bit counters InCount and OutCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// ´¦Àí²×ÀàÐÍE±êÇ©±£»¤·½°¸²ÎÊý
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppZenrivanEGuard : Message
    {
        private byte rwType; // ¿ª¹Ø×´Ì¬¹æ¶¨
        /// <summary>
        /// 0xFF means not set for both InoutType and ClearCount: pack leaves out the matching entry
        /// while the field holds 0xFF. A reply containing tag 1 overwrites InoutType.
        /// </summary>
        private byte inoutType = 0xFF; // ½øÀë¿â¿ØÖÆ, 0£ºÊäÈëÊÇ·ÏÆú£¬ÊµÏÖ³ö¿âÃ÷ÏêÐ§¹û£»1£ºÊäÈëÊÇ³ö¿â£»2£ºÊäÈëÊÇ½ø¿â
        private byte clearCount = 0xFF;
        private uint inCount;

        private uint outCount;

        public uint OutCount
        {
            get { return outCount; }
            set { outCount = value; }
        }

		public uint InCount
        {
            get { return inCount; }
            set { inCount = value; }
        }

        public byte ClearCount
        {
            get { return clearCount; }
            set { clearCount = value; }
        }

        public byte InoutType
        {
            get { return inoutType; }
            set { inoutType = value; }
        }


        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }


        public MsgAppZenrivanEGuard()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 103;
                m = 0;
            }
            catch
            {

            }
        }
        public override void pack()
        {

            bool[] data = new bool[8 * BUFFER_SIZE];
            int currPos = 0;
            Utils.Util.ConvertIntToBitArray(rwType, 8).CopyTo(data, currPos);
            currPos = currPos + 8;
            // Only RwType 1 adds entries; otherwise the payload is the single RwType byte.
            // Example: RwType 1, InoutType 2 and ClearCount 0xFF pack to the bytes 1, 1, 2, so m =
            // 3.
            if (1 == rwType)
            {
                if (0xFF != inoutType)
                {
                    Utils.Util.ConvertIntToBitArray(1, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray(inoutType, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                }
                // Setting ClearCount to any value other than 0xFF adds a tag 2 entry with that
                // byte.
                if (0xFF != clearCount)
                {
                    Utils.Util.ConvertIntToBitArray(2, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                    Utils.Util.ConvertIntToBitArray(clearCount, 8).CopyTo(data, currPos);
                    currPos = currPos + 8;
                }
                
            }

            bool[] fin = new bool[currPos];
            System.Array.Copy(data, 0, fin, 0, currPos);
            cData = Utils.Util.ConvertBitArrayToByteArray(fin);
            m = cData.Length;

        }
        /// <summary>
        /// The reply tags are numbered independently of pack's tags: in the reply, tag 2 carries
        /// InCount as 32 bits and tag 3 carries OutCount. ClearCount is never updated from a reply.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtDict = new Dictionary<byte, string>() { 
                                                                                        { 0x00, "Success."}, 
                                                                                        { 0x01, "Other error."}
                                                                                      };
            if (cData != null && cData.Length != 0)
            {
                RtCode = cData[0];
                if (rtDict.ContainsKey(RtCode))
                {
                    RtMsg = rtDict[RtCode];
                }
                // Entries are parsed only when at least three bytes arrive, and parsing starts at
                // bit 8, just past the status byte. For example, status 0 followed by tag 2 and a
                // 32-bit count is 6 bytes and sets InCount.
                if (cData.Length >= 3)
                {
                    BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                    int currentPos = 8;
                    // Each loop pass reads one tag byte and its fixed-width value. A tag other
                    // than 1, 2 or 3 matches no case, so only its byte is consumed and the next
                    // byte is read as a tag.
                    while ((currentPos / 8) < cData.Length)
                    {
                        int name = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                        switch (name)
                        {
                            case 1:
                                inoutType = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                                break;
							case 2:
                                inCount = (uint)Utils.Util.CalculateVal(ref bits, ref currentPos, 32);
                                break;
                            case 3:
                                outCount = (uint)Utils.Util.CalculateVal(ref bits, ref currentPos, 32);
                                break;
                        }
                    }
                }


            }

        }
    }
}
