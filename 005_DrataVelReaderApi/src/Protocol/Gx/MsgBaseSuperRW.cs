/*
 * Builds a raw read/write request and, from the reply, takes the result code and, for a four-byte
 * reply, a 16-bit read value. pack writes a fixed 9-byte header: 32-bit AntennaEnable, 8-bit
 * RwType, 16-bit Start and 16-bit Auth. Only when RwType is 1 does it add tag 0x01 with the 16-bit
 * WriteData. ackUnpack runs on the reply in cData and fills RtCode, RtMsg and ReadData.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseSuperRW : Message
    {
        #region Private Variables

        /// <summary>
        /// Written as the first 32 bits of the body.
        /// </summary>
        private UInt32 antennaEnable;
        /// <summary>
        /// Only the value 1 makes pack append WriteData. Any other value sends the header alone.
        /// </summary>
        private byte rwType;
        private ushort start;
        private ushort auth;
        private ushort writeData;
        /// <summary>
        /// Set only by ackUnpack from a four-byte reply. Otherwise it keeps its earlier value.
        /// </summary>
        private ushort readData;

        #endregion Private Variables

        #region MyRegion

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        public ushort Start
        {
            get { return start; }
            set { start = value; }
        }

        public ushort Auth
        {
            get { return auth; }
            set { auth = value; }
        }

        public ushort WriteData
        {
            get { return writeData; }
            set { writeData = value; }
        }

        public ushort ReadData
        {
            get { return readData; }
            set { readData = value; }
        }

        #endregion MyRegion

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the super read/write id. m is 0 until pack runs.
        /// </summary>
        public MsgBaseSuperRW()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_SUPER_READ_WRITE;
                m = 0x00;
            }
            catch (Exception ex)
            {
            }
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * BUFFER_SIZE];
            int bitPos = 0;

            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 32;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 8;
            Util.ConvertIntToBitArray(start, 16).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 16;
            Util.ConvertIntToBitArray(auth, 16).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 16;
            // WriteData goes out only for RwType 1, so for other types it is ignored even if it is
            // set.
            if (((Byte)0x01) == rwType)
            {
                Util.ConvertIntToBitArray((Byte)0x01, 8).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8;
                Util.ConvertIntToBitArray(writeData, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
            }

            // For example, a write with RwType 1 packs 9 + 3 = 12 bytes, while any other type
            // packs 9 bytes.
            bool[] resMsgMod = new bool[bitPos];
            Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(resMsgMod);
            m = cData.Length;
        }

        /// <summary>
        /// Any non-empty reply sets RtCode from its first byte. Codes 0 to 2 also get text in
        /// RtMsg.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicSpCommandData = new Dictionary<byte, string>() {
                {0, "Success."},//成功
                {1, "Port parameter error."},//端口参数错误
                {2, "Other error."}
            };

            if (null != cData && cData.Length > 0)
            {
                RtCode = cData[0];
                if (dicSpCommandData.ContainsKey(RtCode))
                {
                    RtMsg = dicSpCommandData[RtCode];
                }

                //读操作
                if (4 == cData.Length)
                {
                    // A reply of exactly four bytes is taken as a read result. Shorter or longer
                    // replies leave ReadData alone.
                    System.Collections.BitArray bits = Util.ConvertByteArrayToBitArray(cData);

                    // Starts after the result byte. The discarded 8-bit read covers byte 1 and
                    // moves bitPos on by ref, so the 16-bit read covers bytes 2 and 3.
                    int bitPos = 1 * 8;
                    Util.CalculateVal(ref bits, ref bitPos, 8);
                
                    readData = (ushort)Util.CalculateVal(ref bits, ref bitPos, 16);
                }
            }
        }
    }
}
