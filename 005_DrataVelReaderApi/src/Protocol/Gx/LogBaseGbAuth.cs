/*
 * Decodes a tag authentication response from cData into byte arrays that the properties expose.
 * ackUnpack reads a one-byte antenna number, then loops over items, each a one-byte type code
 * followed by a value. Types 1 to 4 and 6 have fixed sizes, and type 5 carries a 16-bit byte
 * count. Fits checks that each value lies inside the payload before it is copied; if one does not,
 * parsing stops and the items read before it are kept. Items may come in any order, and a repeated
 * type replaces the earlier array.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Tag beam authentication command response
    /// </summary>
    [Serializable]
    public class LogBaseGbAuth : Message
    {

        #region Fields
        private byte antId;
        private byte[] authParam;
        private byte[] tagSecId;
        private byte[] randeom;
        private byte[] token2;
        private byte[] dataEncry;
        private byte[] tid;
        private byte[] rt32;

        #endregion
        #region Properties
        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }
        public byte[] AuthParam
        {
            get { return authParam; }
            set { authParam = value; }
        }
        public byte[] TagSecId
        {
            get { return tagSecId; }
            set { tagSecId = value; }
        }
        public byte[] Randeom
        {
            get { return randeom; }
            set { randeom = value; }
        }
        public byte[] Token2
        {
            get { return token2; }
            set { token2 = value; }
        }
        public byte[] DataEncry
        {
            get { return dataEncry; }
            set { dataEncry = value; }
        }
        public byte[] Tid
        {
            get { return tid; }
            set { tid = value; }
        }
        public byte[] Rt32
        {
            get { return rt32; }
            set { rt32 = value; }
        }
        #endregion

        /// <summary>
        /// True when count bytes from byte offset bitIndex / 8 lie inside cData; for example, with
        /// 20 payload bytes and i at 64, a count of 12 fits and 13 does not.
        /// </summary>
        private bool Fits(int bitIndex, int count)
        {
            return bitIndex / 8 + count <= cData.Length;
        }
        #region constructor
        public LogBaseGbAuth()
        { }
        #endregion

        /// <summary>
        /// Unpacked command response parameters 
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty payload leaves every array at its previous value.
            if (cData != null && cData.Length != 0)
            {
                int i = 0;
                BitArray bAdata = Util.ConvertByteArrayToBitArray(cData);
                // There is no EPC block here, so the antenna byte comes first and typed items
                // start at bit 8.
                antId = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                // The loop runs until the cursor's byte offset reaches the payload end. A type
                // byte outside 1 to 6 uses up only itself, and the byte after it is read as
                // another type.
                while (i / 8 < cData.Length)
                {
                    byte byType = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                    switch (byType)
                    {
                        case 1:
                            {
                                // Types 1 to 4 have fixed lengths of 6, 8, 4 and 8 bytes with no
                                // count field, so each is checked against the payload end at its
                                // known size.
                                if (!Fits(i, 6)) return;
                                authParam = new byte[6];
                                Array.Copy(cData, i / 8, authParam, 0, 6);
                                i = i + 8 * 6;
                            }
                            break;
                        case 2:
                            {
                                if (!Fits(i, 8)) return;
                                tagSecId = new byte[8];
                                Array.Copy(cData, i / 8, tagSecId, 0, 8);
                                i = i + 8 * 8;
                            }
                            break;
                        case 3:
                            {
                                if (!Fits(i, 4)) return;
                                randeom = new byte[4];
                                Array.Copy(cData, i / 8, randeom, 0, 4);
                                i = i + 8 * 4;
                            }
                            break;
                        case 4:
                            {
                                if (!Fits(i, 8)) return;
                                token2 = new byte[8];
                                Array.Copy(cData, i / 8, token2, 0, 8);
                                i = i + 8 * 8;
                            }
                            break;
                        case 5:
                            {
                                // Type 5 is the only variable item: a 16-bit count, then that many
                                // bytes. A count of 0 leaves an empty dataEncry and the cursor on
                                // the next type byte.
                                ushort dataLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, dataLength)) return;
                                dataEncry = new byte[dataLength];
                                if (dataLength > 0)
                                {
                                    Array.Copy(cData, i / 8, dataEncry, 0, dataLength);
                                    i = i + 8 * (int)dataLength;
                                }
                            }
                            break;
                        case 6:
                            {
                                // Type 6 holds 16 bytes that are checked at once: the first 12 go
                                // to tid and the last 4 to rt32, so neither is set if all 16 do
                                // not fit.
                                if (!Fits(i, 16)) return;
                                tid = new byte[12];
                                Array.Copy(cData, i / 8, tid, 0, 12);
                                i = i + 8 * 12;

                                rt32 = new byte[4];
                                Array.Copy(cData, i / 8, rt32, 0, 4);
                                i = i + 8 * 4;
                            }
                            break;
                    }
                }
            }
        }
    }
}
