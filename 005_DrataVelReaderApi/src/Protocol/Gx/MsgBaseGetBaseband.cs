/*
 * Parses the reader's baseband parameters from a reply. The first four bytes are fixed, in this
 * order: speed, Q value, session and inventory flag. Optional id/value byte pairs follow for the
 * seven timing and coding settings. Fields the reply does not carry keep their initial marker
 * values.
 */
using System;
using System.Collections;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseGetBaseband : Message
    {
        /// <summary>
        /// 0xFE is the initial value for baseSpeed, and 0xFF for every other byte field. After
        /// unpacking, these values show which optional settings the reply left out.
        /// </summary>
        private byte baseSpeed = (byte)(0xFE);
        public byte BaseSpeed
        {
            get { return baseSpeed; }
            set { baseSpeed = value; }
        }

        private byte qValue = (byte)(0xFF);
        public byte QValue
        {
            get { return qValue; }
            set { qValue = value; }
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
        /// 盘存标志  0x00 or 0x01
        /// </summary>
        public byte InventoryFlag
        {
            get { return inventoryFlag; }
            set { inventoryFlag = value; }
        }

        private byte tari = 0xFF;
        public byte Tari
        {
            get { return tari; }
            set { tari = value; }
        }

        private byte dR = 0xFF;
        public byte DR
        {
            get { return dR; }
            set { dR = value; }
        }

        private byte rTcal = 0xFF;
        public byte RTcal
        {
            get { return rTcal; }
            set { rTcal = value; }
        }

        private byte tRcal = 0xFF;
        public byte TRcal
        {
            get { return tRcal; }
            set { tRcal = value; }
        }

        private byte pW = 0xFF;
        public byte PW
        {
            get { return pW; }
            set { pW = value; }
        }

        private byte mDepth = 0xFF;
        public byte MDepth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        private byte miller = 0xFF;
        public byte Miller
        {
            get { return miller; }
            set { miller = value; }
        }

        public MsgBaseGetBaseband()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x0c;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null or empty cData leaves every field and RtCode unchanged.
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
                    // These four reads are positional, so a reply shorter than 4 bytes cannot fill
                    // them all. Each read advances the shared bit cursor len by 8.
                    baseSpeed = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    qValue = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    session = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    inventoryFlag = (byte)Util.CalculateVal(ref bitArray, ref len, 8);

                    // Runs until len / 8 equals the payload length. Each pass consumes one id
                    // byte, plus one value byte when the id is known.
                    while (len / 8 < cData.Length)
                    {
                        byte value = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                        // Ids 0x05 to 0x0B each select one setting. For example, the pair 05 19
                        // stores 0x19 in tari. RTcal and PW are set through their properties,
                        // which write the same backing fields.
                        switch (value)
                        {
                            case 0x05:
                                tari = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x06:
                                dR = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x07:
                                RTcal = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x08:
                                tRcal = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x09:
                                PW = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x0A:
                                mDepth = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            case 0x0B:
                                miller = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                                break;
                            // An unknown id consumes only its own byte, so the following byte is
                            // read as the next id.
                            default:
                                break;
                        }
                    }
                    RtCode = 0;
                }
            }
        }
    }
}
