/*
 * Builds a read-or-write request for a single on/off switch and reads the switch state back from
 * the reply. pack always writes RwType, and when it is 1 it adds a tag 1 entry carrying OnOff; the
 * bytes go into cData and their count into m. ackUnpack sets RtCode and RtMsg from the first reply
 * byte, and takes OnOff from the third byte when at least three bytes arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// ²Ù×÷·ÀÖ±Í¨ÃÅÕñ¶¯´«¸ÐÆ÷
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppTELTEVANChannelGuardOnOff : Message
    {
        private byte rwType; // ¿ª¹Ø×´Ì¬¹æ¶¨
        private byte onOff; // 0£º¹Ø1£º¿ª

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

        public MsgAppTELTEVANChannelGuardOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 83;//0x53;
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
            // Unlike the other tagged requests, OnOff has no "not set" value here: with RwType 1
            // it is always sent. RwType 1 with OnOff 0 packs to the bytes 1, 1, 0, so m = 3; any
            // other RwType sends the single RwType byte, with m = 1.
            if (1 == rwType)
            {

                Utils.Util.ConvertIntToBitArray(1, 8).CopyTo(data, currPos);
                currPos = currPos + 8;
                Utils.Util.ConvertIntToBitArray(onOff, 8).CopyTo(data, currPos);
                currPos = currPos + 8;
            }

            // Trimming the scratch buffer to currPos bits keeps cData at exactly the bytes
            // written.
            bool[] fin = new bool[currPos];
            System.Array.Copy(data, 0, fin, 0, currPos);
            cData = Utils.Util.ConvertBitArrayToByteArray(fin);
            m = cData.Length;

        }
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
                // The entry after the status byte is read as a tag byte followed by OnOff. The tag
                // value is discarded without being checked, so the third byte becomes OnOff
                // whatever tag precedes it.
                if (cData.Length >= 3)
                {
                    BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                    int currentPos = 8;
                    // This call only advances currentPos past the tag byte; its result is not
                    // used.
                    Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                    onOff = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                }


            }

        }
    }
}
