/*
 * Builds the command that sets the national-standard baseband parameters, and interprets its
 * one-byte status reply. pack packs the rate settings into one byte and CIN/CCN into another. It
 * writes each value as an id/value byte pair (ids 1 to 4), skipping any value equal to 0xFF.
 * ackUnpack maps the status byte to RtCode and, for known codes, RtMsg.
 */
using System;
using System.Collections.Generic;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 国标射频参数
    /// </summary>
    public class MsgBaseSetGbBaseband : Message
    {

        /// <summary>
        /// The initial values (0, 0, 0, 0, CIN 4, CCN 3, session and inventory flag 0xFF) decide
        /// what pack sends when nothing is set: the rate byte 0x00 and the CIN/CCN byte 0x43, with
        /// session and inventory flag left out.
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

        public MsgBaseSetGbBaseband()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xe2;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The fields are shifted and ORed without masking, so each must already fit its width:
        /// rateBit7 and rateBit6 0 to 1, rateK 0 to 15, rateReverseCoding 0 to 3, and CIN and CCN 0
        /// to 15.
        /// </summary>
        public override void pack()
        {
            bool[] bArray = new bool[Message.BUFFER_SIZE * 8];
            int len = 0;

            byte rateBit = new byte();
            // Layout: bit 7, bit 6, K in bits 5 to 2, coding in bits 1 to 0. For example, 1, 0, 3
            // and 2 give 0x80 | 0x0C | 0x02 = 0x8E.
            rateBit = (byte)((rateBit) | (byte)(this.rateBit7 << 7));
            rateBit = (byte)((rateBit) | (byte)(this.rateBit6 << 6));
            rateBit = (byte)((rateBit) | (byte)(this.rateK << 2));
            rateBit = (byte)((rateBit) | this.rateReverseCoding);

            byte m1 = new byte();
            // CIN goes in the high nibble and CCN in the low nibble. For example, 4 and 3 give
            // 0x43.
            m1 = (byte)((m1) | (byte)(this.cIN << 4));
            m1 = (byte)((m1) | this.cCN);

            // 0xFF serves as the omit marker for every pair. A rate byte or CIN/CCN byte that
            // packs to exactly 0xFF is therefore not sent.
            if (rateBit != 0xFF)
            {
                Util.ConvertIntToBitArray((uint)(1), 8).CopyTo(bArray, len);
                len += 8;
                Util.ConvertIntToBitArray((uint)(rateBit), 8).CopyTo(bArray, len);
                len += 8;
            }

            if (m1 != 0xFF)
            {
                Util.ConvertIntToBitArray((uint)(2), 8).CopyTo(bArray, len);
                len += 8;
                Util.ConvertIntToBitArray((uint)(m1), 8).CopyTo(bArray, len);
                len += 8;
            }

            // Session and inventory flag start at 0xFF, so they are sent only after being set to
            // another value.
            if (session != 0xFF)
            {
                Util.ConvertIntToBitArray((uint)(3), 8).CopyTo(bArray, len);
                len += 8;
                Util.ConvertIntToBitArray((uint)(session), 8).CopyTo(bArray, len);
                len += 8;
            }
            if (inventoryFlag != 0xFF)
            {
                Util.ConvertIntToBitArray((uint)(4), 8).CopyTo(bArray, len);
                len += 8;
                Util.ConvertIntToBitArray((uint)(inventoryFlag), 8).CopyTo(bArray, len);
                len += 8;
            }

            // Trims the staged bits to the pairs actually written. With the initial values the
            // command is 01 00 02 43, which is 4 bytes.
            bool[] baNewData = new bool[len];
            Array.Copy(bArray, 0, baNewData, 0, len);
            cData = Util.ConvertBitArrayToByteArray(baNewData);

            // m is set to the byte count of the packed cData.
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> dicRtCodeMap = new Dictionary<byte, string>
           {
               {(byte)0x00 , "Success."},
               {(byte)0x01 , "Parameter reader is not supported."},
               {(byte)0x02 , "Session parameter error."},
               {(byte)0x03 , "Inventory parameter error."},
               {(byte)0x04 , "Other error."},
               {(byte)0x05 , "Save failure."}
           };

            // Only a reply of exactly one byte is interpreted. A code outside the six mapped
            // values updates RtCode but leaves RtMsg as it was.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (dicRtCodeMap.ContainsKey(RtCode))
                {
                    RtMsg = dicRtCodeMap[RtCode];
                }
            }
        }
    }
}
