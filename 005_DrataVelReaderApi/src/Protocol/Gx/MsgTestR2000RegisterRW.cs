/*
 * Reads or writes one 16-bit register at the address in Start, sent as msgId 0x15 with mt_8_11
 * "0101". pack lays out RwType, Start and, for a write, a marked WriteData in cData. ackUnpack
 * takes the status from the reply and, when the reply has 4 bytes, puts the register value into
 * ReadData. As in the other messages here, request and reply share cData, so pack must run before
 * sending and ackUnpack only after the reply is stored.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgTestR2000RegisterRW : Message
    {
        private byte rwType;
        /// <summary>
        /// 0x00: Read
        /// <para>0x01: Write</para>
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        private ushort start;
        /// <summary>
        /// The start address you want to read or write.
        /// </summary>
        public ushort Start
        {
            get { return start; }
            set { start = value; }
        }

        private ushort writeData;
        /// <summary>
        /// Write value to your device, the value size is 16 bits, only you set RwType is 0x01, this parameter is meaningful.
        /// </summary>
        public ushort WriteData
        {
            get { return writeData; }
            set { writeData = value; }
        }

        private ushort readData;
        /// <summary>
        /// Only you set RwType is 0x00, this parameter is meaningful.
        /// </summary>
        public ushort ReadData
        {
            get { return readData; }
            set { readData = value; }
        }

        public MsgTestR2000RegisterRW()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x15
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// A read packs 3 bytes: 0x00 and the 16-bit Start. A write packs 6 bytes: 0x01, Start, a
        /// 0x01 marker byte and the 16-bit WriteData. Any RwType other than 0x01 sends no data
        /// field, even if WriteData is set.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;

            Util.ConvertIntToBitArray(rwType, 8).CopyTo(barr, index);
            index += 8;

            Util.ConvertIntToBitArray(start, 16).CopyTo(barr, index);
            index += 16;

            if (0x01 == rwType)
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(writeData, 16).CopyTo(barr, index);
                index += 16;
            }

            bool[] dest = new bool[index];
            System.Array.Copy(barr, 0, dest, 0, index);
            cData = Util.ConvertBitArrayToByteArray(dest);
            len = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> dic = new Dictionary<byte, string>()
            {
                { 0x00, "Success." },
                { 0x01, "Other error." }
            };

            // A code missing from the table still lands in RtCode but leaves RtMsg unchanged. A
            // null or empty reply changes neither.
            if (cData != null && cData.Length != 0)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }

                // Only a 4-byte reply carries data. The byte after the status is read and thrown
                // away without being checked, and the last two bytes become ReadData. Any other
                // length leaves ReadData as it was.
                if (4 == cData.Length)
                {
                    BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    Util.CalculateVal(ref barr, ref index, 8);
                    readData = (ushort)Util.CalculateVal(ref barr, ref index, 16);
                }
            }
        }
    }
}
