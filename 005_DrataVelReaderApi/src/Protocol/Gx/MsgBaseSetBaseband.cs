/*
 * Builds the baseband parameter command (id 0x0B) as a list of tag-value byte pairs and maps the
 * one-byte reply to a status text. Each parameter starts at a sentinel that means leave it out.
 * pack emits a pair only for parameters moved off their sentinel, tagged 1 to 11 in a fixed order.
 * IsPersistence works the other way round: the default 1 adds nothing, while 0 appends the pair FF
 * 00. If nothing is set, the body is empty, m is 0, and toBytes sends only the header and CRC.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetBaseband : Message
    {
        /// <summary>
        /// The unset sentinel is 0xFE here, not 0xFF as for the other fields, so 0xFF is a speed
        /// that can be sent.
        /// </summary>
        private byte baseSpeed = 0xFE;

        public byte BaseSpeed
        {
            get { return baseSpeed; }
            set { baseSpeed = value; }
        }

        private byte qValue = 0xFF;

        public byte QValue
        {
            get { return qValue; }
            set { qValue = value; }
        }

        private byte session = 0xFF;

        public byte Session
        {
            get { return session; }
            set { session = value; }
        }

        private byte inventoryFlag = 0xFF;

        public byte InventoryFlag
        {
            get { return inventoryFlag; }
            set { inventoryFlag = value; }
        }

        /// <summary>
        /// Only 0 changes the body; 1 or any other non-zero value sends nothing for this option.
        /// </summary>
        private int isPersistence = 1;

        public int IsPersistence
        {
            get { return isPersistence; }
            set { isPersistence = value; }
        }

        private byte tari = 255;

        public byte Tari
        {
            get { return tari; }
            set { tari = value; }
        }

        private byte dR = 255;

        public byte DR
        {
            get { return dR; }
            set { dR = value; }
        }

        private byte rTcal = 255;

        public byte RTcal
        {
            get { return rTcal; }
            set { rTcal = value; }
        }

        private byte tRcal = 255;

        public byte TRcal
        {
            get { return tRcal; }
            set { tRcal = value; }
        }

        private byte pW = 255;

        public byte PW
        {
            get { return pW; }
            set { pW = value; }
        }

        private byte mDepth = 255;

        public byte MDepth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        private byte miller = 255;

        public byte Miller
        {
            get { return miller; }
            set { miller = value; }
        }

        public MsgBaseSetBaseband()
        {
            try
            {



                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x0B;
                m = 0x00;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// encode,message constructor
        /// </summary>
        public override void pack()
        {
            // One value byte per tag keeps the body to at most 24 bytes (11 pairs plus the
            // persistence pair), well inside the buffer.
            bool[] v = new bool[BUFFER_SIZE * 8];
            int vp = 0;
            if (0xFE != baseSpeed)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(baseSpeed, 8).CopyTo(v, vp); vp += 8;
            }
            // Example: QValue 4 and Session 1 with everything else at default give the body 02 04
            // 03 01 and m = 4.
            if (0xFF != qValue)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(qValue, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != session)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(session, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != inventoryFlag)
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(inventoryFlag, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != tari)
            {
                Util.ConvertIntToBitArray(5, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(tari, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != dR)
            {
                Util.ConvertIntToBitArray(6, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(dR, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != rTcal)
            {
                Util.ConvertIntToBitArray(7, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(rTcal, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != tRcal)
            {
                Util.ConvertIntToBitArray(8, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(tRcal, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != pW)
            {
                Util.ConvertIntToBitArray(9, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(pW, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != mDepth)
            {
                Util.ConvertIntToBitArray(10, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(mDepth, 8).CopyTo(v, vp); vp += 8;
            }
            if (0xFF != miller)
            {
                Util.ConvertIntToBitArray(11, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray(miller, 8).CopyTo(v, vp); vp += 8;
            }
            // Persistence uses tag 0xFF, and its value byte is always 0 here because the branch
            // runs only when isPersistence is 0.
            if (0 == isPersistence)
            {
                Util.ConvertIntToBitArray(0xFF, 8).CopyTo(v, vp); vp += 8;
                Util.ConvertIntToBitArray((uint)isPersistence, 8).CopyTo(v, vp); vp += 8;
            }
            bool[] r = new bool[vp];
            System.Array.Copy(v, 0, r, 0, vp);
            cData = Util.ConvertBitArrayToByteArray(r);
            // m follows the packed length, so toBytes writes the body.
            m = cData.Length;

        }
        /// <summary>
        /// return parameter setting result
        /// </summary>
        public override void ackUnpack()
        {
            // Codes 0x00 to 0x06 have text; other codes update RtCode but leave RtMsg as it was.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Parameter reader is not supported.");
            map.Add(0x02, "Q value parameter error.");
            map.Add(0x03, "Session parameter error.");
            map.Add(0x04, "Inventory parameter error.");
            map.Add(0x05, "Other error.");
            map.Add(0x06, "Save failure.");


            // Only a one-byte reply is read; longer or empty bodies leave RtCode and RtMsg
            // unchanged.
            if (cData != null && cData.Length == 1)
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
