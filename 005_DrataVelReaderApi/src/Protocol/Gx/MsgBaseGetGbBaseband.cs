/*
 * Parses the national-standard baseband parameters from a reply. Two packed bytes are split into
 * rate bits and coding fields, followed by plain session and inventory-flag bytes. The bit layout
 * is the same one MsgBaseSetGbBaseband builds, but here the fields are positional with no id
 * bytes.
 */
using System;
using System.Collections;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 国标射频参数
    /// </summary>
    public class MsgBaseGetGbBaseband : Message
    {
        /// <summary>
        /// The initial values (0 for the rate fields, 4 for CIN, 3 for CCN, 0xFF for session and
        /// inventory flag) stay in place until a non-empty reply is unpacked.
        /// </summary>
        private byte rateBit7 = (byte)(0);

        /// <summary>
        /// 返送速率bit7
        /// </summary>
        public byte RateBit7
        {
            get { return rateBit7; }
            set { rateBit7 = value; }
        }

        private byte rateBit6 = (byte)(0);

        /// <summary>
        /// 返回速率bit6
        /// </summary>
        public byte RateBit6
        {
            get { return rateBit6; }
            set { rateBit6 = value; }
        }

        private byte rateK;

        /// <summary>
        /// 谐波次数,表13
        /// </summary>
        public byte RateK
        {
            get { return rateK; }
            set { rateK = value; }
        }

        private byte rateReverseCoding = 0;


        /// <summary>
        /// 反向编码速率,表12
        /// </summary>
        public byte RateReverseCoding
        {
            get { return rateReverseCoding; }
            set { rateReverseCoding = value; }
        }


        private byte cIN = (byte)4;
        /// <summary>
        /// CIN
        /// </summary>
        public byte CIN
        {
            get { return cIN; }
            set { cIN = value; }
        }

        private byte cCN = (byte)3;
        /// <summary>
        /// CCN
        /// </summary>
        public byte CCN
        {
            get { return cCN; }
            set { cCN = value; }
        }

        private byte session = 0xFF;
        /// <summary>
        /// 会话
        /// </summary>
        public byte Session
        {
            get { return session; }
            set { session = value; }
        }

        private byte inventoryFlag = 0xFF;
        /// <summary>
        /// 盘存标志
        /// </summary>
        public byte InventoryFlag
        {
            get { return inventoryFlag; }
            set { inventoryFlag = value; }
        }

        public MsgBaseGetGbBaseband()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xe3;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Expects exactly four positional bytes: the rate byte, the CIN/CCN byte, session, then
        /// inventory flag. A null or empty cData leaves all fields and RtCode unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null)
            {
                if (cData.Length == 0)
                {
                }
                else
                {
                    int len = 0;
                    BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);
                    byte rateBit = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    byte m1 = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    // The first byte holds bit 7, bit 6, a 4-bit K in bits 5 to 2, and a 2-bit
                    // coding rate in bits 1 to 0. For example, 0x8E gives rateBit7 1, rateBit6 0,
                    // rateK 3 and rateReverseCoding 2.
                    this.rateBit7 = (byte)((rateBit >> 7) & 0x01);
                    this.rateBit6 = (byte)((rateBit >> 6) & 0x01);
                    this.rateK = (byte)((rateBit >> 2) & 0x0F);
                    this.rateReverseCoding = (byte)((rateBit) & 0x03);

                    // The high nibble is CIN and the low nibble is CCN. For example, 0x43 gives
                    // CIN 4 and CCN 3, which match the initial values.
                    this.cIN = (byte)((m1 >> 4) & 0x0F);
                    this.cCN = (byte)((m1) & 0x0F);

                    this.session = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    this.inventoryFlag = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    RtCode = 0;
                }
            }
        }
    }
}
