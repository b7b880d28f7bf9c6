/*
 * Reads or writes a 16-bit gain value on the device in one request and reply, sent as msgId 0x16
 * with mt_8_11 "0101". pack turns RwType, and for a write the WriteData value, into the payload
 * bytes in cData and sets len to their count. ackUnpack later reads the reply from that same cData
 * field, setting RtCode, RtMsg and, for a full reply, ReadData.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgTestR2000Gain : Message
    {
        /// <summary>
        /// 0x00: Read.
        /// <para>0x01: Write.</para>
        /// </summary>
        private byte rwType;
        /// <summary>
        /// 0x00: Read.
        /// <para>0x01: Write.</para>
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        private ushort writeData;
        /// <summary>
        /// Write value to your device, the value size is 16 bits.
        /// </summary>
        public ushort WriteData
        {
            get { return writeData; }
            set { writeData = value; }
        }

        private ushort readData;
        /// <summary>
        /// Read the value from device, the value size is 16 bits.
        /// </summary>
        public ushort ReadData
        {
            get { return readData; }
            set { readData = value; }
        }

        /// <summary>
        /// Any exception while building the message type is swallowed, so construction never
        /// throws.
        /// </summary>
        public MsgTestR2000Gain()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x16
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// A read packs one byte, 0x00. A write packs four: 0x01, a fixed 0x01 marker byte, then
        /// WriteData as 16 bits. Any RwType other than 0x01 is packed like a read, with no data.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;

            Util.ConvertIntToBitArray(rwType, 8).CopyTo(barr, index);
            index += 8;

            if (0x01 == rwType)
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(writeData, 16).CopyTo(barr, index);
                index += 16;
            }

            // Only the bits actually written are kept, so cData holds index / 8 bytes rather than
            // the whole BUFFER_SIZE buffer.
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

            if (cData != null && cData.Length != 0)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }

                // Only a reply of exactly 4 bytes carries a value. Byte 0 is the status. Byte 1 is
                // read and discarded, which moves index from bit 8 to bit 16. Bytes 2 and 3 become
                // ReadData. Any other length leaves ReadData as it was.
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
