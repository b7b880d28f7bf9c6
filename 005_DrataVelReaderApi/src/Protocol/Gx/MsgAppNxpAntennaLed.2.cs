/*
 * Builds the NXP antenna LED command (message id 73) and reads the device's reply to it. pack
 * serializes rwType into cData and records the byte count in ag. Only when rwType is 1 does it
 * also append a literal 1 followed by onOff. ackUnpack reads the reply's result code and, if the
 * reply has at least three bytes, takes onOff back from the third byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppNxpAntennaLed : Message
    {
         /// <summary>
         /// Selects the request layout in pack: 1 adds the onOff section, and any other value sends
         /// this byte alone.
         /// </summary>
         private byte rwType ;
         /// <summary>
         /// 0：表示裂变，1：表示融合
         /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        private byte onOff ;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public MsgAppNxpAntennaLed()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;
            msgType.msgId = 73; 
            // ag starts at 0; pack overwrites it with the payload length.
            this.ag = 0;
            }
            catch(Exception e)
            {
            }
        }
        public override void pack()
        {
            // Scratch bit buffer sized for the largest payload; madeBits is the write cursor and
            // is advanced after every field, so the next field lands right after it.
            bool[] transferArray = new bool[8 * Message.BUFFER_SIZE];
            int madeBits = 0;
            BitArray tempBitArray1;
            tempBitArray1 = Util.ConvertIntToBitArray(this.rwType, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            // Example: rwType 0 packs 8 bits (1 byte); rwType 1 packs 24 bits (3 bytes: 1, the
            // literal 1, then onOff).
            if (1 == this.rwType)
            {
                tempBitArray1 = Util.ConvertIntToBitArray(1, 8);
                tempBitArray1.CopyTo(transferArray, madeBits);
                madeBits += 8;
                tempBitArray1 = Util.ConvertIntToBitArray(this.onOff, 8);
                tempBitArray1.CopyTo(transferArray, madeBits);
                madeBits += 8;
            }
            
            // Trim to the bits actually written so that cData holds only the payload and not the
            // unused buffer tail.
            bool[] newMessageTransferArray = new bool[madeBits];
            Array.Copy(transferArray, 0, newMessageTransferArray, 0, madeBits);
            this.cData = Util.ConvertBitArrayToByteArray(newMessageTransferArray);
            this.ag = this.cData.Length;
        }
        public override void ackUnpack()
        {
            //Result
            Dictionary<byte, string> dicResult = new Dictionary<byte, string>
                                                     {
                                                         { 0, StaticClassInfo.ReturnResult1},
                                                         { 1, StaticClassInfo.ReturnResult2},
                                                     };
            // A null or empty reply leaves RtCode, RtMsg and onOff untouched; a code other than 0
            // or 1 sets RtCode but leaves RtMsg as it was.
            if (this.cData != null && this.cData.Length > 0)
            {
                
                this.RtCode = cData[0];
                if (dicResult.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicResult[this.RtCode];
                }
                if (this.cData.Length >= 3)
                {
                    BitArray tempBitArray1 = Util.ConvertByteArrayToBitArray(this.cData);
                    // The cursor starts at bit 8 to skip the result code; the first 8-bit read is
                    // discarded and the second becomes onOff, so onOff comes from byte 2.
                    int madeBits = 8;
                    Util.CalculateVal(ref tempBitArray1, ref madeBits, 8);
                    //onOff
                    this.onOff = (byte)Util.CalculateVal(ref tempBitArray1, ref madeBits, 8);
                }
            }
        }
    }
}
