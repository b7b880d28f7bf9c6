/*
 * Sends a carrier-wave test request naming an antenna value and a frequency index, and reads a
 * one-byte result. The body is always five bytes: AntennaNum in 32 bits, then FreqCursor in 8,
 * with no optional parts. ackUnpack accepts only a one-byte reply and maps codes 0 to 4 to
 * messages.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestCarrierWave : Message
    {
        #region private property
        /// <summary>
        ///   Antenna is enabled.
        /// </summary>
        private UInt32 antennaNum;
        /// <summary>
        ///   Type of RFID core chip frequency.
        /// </summary>
        private byte freqCursor;
        #endregion

        #region public property
        /// <summary>
        ///    Antenna is enabled.
        /// </summary>
        public UInt32 AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }
        /// <summary>
        /// Type of RFID core chip frequency.
        /// </summary>
        public byte FreqCursor
        {
            get { return freqCursor; }
            set { freqCursor = value; }
        }
        #endregion
        public MsgTestCarrierWave()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x00;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {
            bool[] boolData = new bool[Message.BUFFER_SIZE * 8];
            int start = 0;

            // AntennaNum is packed as a full 32-bit field and FreqCursor as one byte, in that
            // order. For example, antenna 1 and cursor 10 give a 5-byte cData and an m of 5.
            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(boolData, start);
            start += 32;
            Util.ConvertIntToBitArray(freqCursor, 8).CopyTo(boolData, start);
            start += 8;

            bool[] data = new bool[start];
            Array.Copy(boolData, 0, data, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(data);
            this.m = cData.Length;
        }
        #endregion
        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Frequency parameter reader is not supported." }, { (byte)2, "Port parameter reader is not supported." }, { (byte)3, "Lock failure." }, { (byte)4, "Other error." } };
            if (null != cData && cData.Length == 0x01)
            {
                // Codes above 4 still set RtCode but leave RtMsg unchanged.
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }
            }
        }
        #endregion
    }
}
