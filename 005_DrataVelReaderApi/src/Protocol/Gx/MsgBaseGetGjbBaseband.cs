/*
 * Decodes a three-byte reply describing the GJB baseband settings into separate fields. The first
 * byte is a rate byte split into bit fields, the second holds two 4-bit lengths, and the third is
 * an inventory flag. Until a reply is unpacked, the two lengths keep their initial 4 and 3 and the
 * flag keeps 0xFF.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseGetGjbBaseband : Message
    {
        /// <summary>
        /// 速率
        /// </summary>
        private byte rateBit7;

        public byte RateBit7
        {
            get { return rateBit7; }
            set { rateBit7 = value; }
        }
        private byte rateBit6;

        public byte RateBit6
        {
            get { return rateBit6; }
            set { rateBit6 = value; }
        }
        private byte rateK;

        public byte RateK
        {
            get { return rateK; }
            set { rateK = value; }
        }
        private byte rateReverseCoding;

        public byte RateReverseCoding
        {
            get { return rateReverseCoding; }
            set { rateReverseCoding = value; }
        }

        /// <summary>
        /// 计数区长度
        /// </summary>
        private byte cIN = (byte)4;

        public byte CIN
        {
            get { return cIN; }
            set { cIN = value; }
        }
        /// <summary>
        /// 计数器CRC长度
        /// </summary>
        private byte cCN = (byte)3;

        public byte CCN
        {
            get { return cCN; }
            set { cCN = value; }
        }
        /// <summary>
        /// 盘存标志
        /// </summary>
        private byte inventoryFlag=(byte)0xFF;

        public byte InventoryFlag
        {
            get { return inventoryFlag; }
            set { inventoryFlag = value; }
        }
        public MsgBaseGetGjbBaseband()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 229;
                this.m = 0;
            }
            catch (Exception)
            {
            }
        }


        public override void ackUnpack()
        {
            if (null != this.cData && cData.Length != 0)
            {
                int _counter2 = 0;
                BitArray newBit2 = Util.ConvertByteArrayToBitArray(this.cData);
                // Bytes are read in order at bit offsets 0 and 8; the flag byte follows at offset
                // 16.
                byte rate = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                byte temp = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                
                // In C# a shift binds tighter than &, so each line shifts first and then masks.
                // Example: rate 0xB6 gives bit7 1, bit6 0, bits 5 to 2 equal to 13, and bits 1 to
                // 0 equal to 2.
                this.rateBit7 = (byte)(rate >> 7 & 0x01);
                this.rateBit6 = (byte)(rate >> 6 & 0x01);
                this.rateK = (byte)(rate >> 2 & 0x0F);
                this.rateReverseCoding = (byte)(rate & 0x03);

                // High nibble goes to the count-area length and low nibble to the counter CRC
                // length; 0x43 yields 4 and 3.
                this.cIN = (byte)(temp >> 4 & 0x0F);
                this.cCN = (byte)(temp & 0x0F);
                
                this.inventoryFlag = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);

                // The reply has no return-code byte, so any non-empty reply counts as success; an
                // empty one leaves RtCode unchanged.
                RtCode = 0;
            }
        }
    }
}
