/*
 * Builds the Write6b command body, matched by a TID, and decodes the reply's result code and error
 * position. The hex-string setters fill the byte arrays that pack uses: HexMatchTid fills
 * BMatchTid and HexWriteData fills BwriteData. Either byte array can also be set directly. pack
 * lays out the 32-bit AntennaEnable, the TID bytes with no length prefix, a one-byte Start and,
 * when there is data, a 16-bit byte count followed by the data. ackUnpack reads RtCode, RtMsg and
 * ErrorIndex from cData.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseWrite6b : Message
    {
        #region Private Variables

        private UInt32 antennaEnable;
        private String hexMatchTid;
        /// <summary>
        /// Sent whole with no length field, so its length decides where every later field falls.
        /// pack reads its Length, so it must be set before pack is called.
        /// </summary>
        private byte[] bMatchTid;
        private byte start;
        private String hexWriteData;
        private byte[] bwriteData;
        /// <summary>
        /// Set only when the reply holds a 1 followed by another byte. Otherwise it keeps its
        /// earlier value.
        /// </summary>
        private Byte errorIndex;

        #endregion Private Variables

        #region Public Variables

        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        public String HexMatchTid
        {
            get { return hexMatchTid; }
            // A null or empty string leaves BMatchTid unchanged. A conversion failure is
            // swallowed, so BMatchTid may still hold an earlier value.
            set
            {
                hexMatchTid = value;
                try
                {
                    if (!String.IsNullOrEmpty(hexMatchTid))
                    {
                        bMatchTid = Util.ConvertHexStringToByteArray(hexMatchTid);
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        public byte[] BMatchTid
        {
            get { return bMatchTid; }
            set { bMatchTid = value; }
        }

        public byte Start
        {
            get { return start; }
            set { start = value; }
        }

        public String HexWriteData
        {
            get { return hexWriteData; }
            // A failed conversion clears BwriteData and rethrows, unlike HexMatchTid. A null or
            // empty string leaves BwriteData unchanged.
            set
            {
                hexWriteData = value;
                try
                {
                    if (!String.IsNullOrEmpty(HexWriteData))
                    {
                        bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
                    }
                }
                catch (Exception ex)
                {
                    bwriteData = null;
                    throw;
                }
            }
        }

        public byte[] BwriteData
        {
            get { return bwriteData; }
            set { bwriteData = value; }
        }

        public Byte ErrorIndex
        {
            get { return errorIndex; }
            set { errorIndex = value; }
        }

        #endregion Public Variables

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the Write6b id. m is 0 until pack runs.
        /// </summary>
        public MsgBaseWrite6b()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_WRITE_6B;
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

            // Copies the TID bytes unchanged. For example, an 8-byte TID moves bitPos forward 64
            // bits.
            Util.ConvertByteArrayToBitArray(bMatchTid).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 8 * bMatchTid.Length;

            Util.ConvertIntToBitArray(start, 8).CopyTo(bitBuffer, bitPos);
            bitPos = bitPos + 8;

            // Null or empty data leaves out both the count and the data, so the body ends after
            // the Start byte.
            if (null != bwriteData && bwriteData.Length > 0)
            {
                // The 16-bit count is in bytes. For example, the hex string "11223344" gives a
                // count of 4 followed by the 4 data bytes.
                Util.ConvertIntToBitArray((UInt32)bwriteData.Length, 16).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 16;
                Util.ConvertByteArrayToBitArray(bwriteData).CopyTo(bitBuffer, bitPos);
                bitPos = bitPos + 8 * bwriteData.Length;
            }

            // Determine the message body length
            bool[] resMsgMod = new bool[bitPos];
            Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(resMsgMod);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, String> dicSpCommandData = new Dictionary<byte, String>() {
                {0, "Success."},     //成功 
                {1, "Port parameter error."}, //端口参数错误
                {2, "Write parameter error."},//写参数错误
                {3, "Other error."}//其他错误 
            };

            // Any non-empty reply sets RtCode from byte 0. Codes 0 to 3 also get text in RtMsg.
            if (null != cData && cData.Length > 0)
            {
                RtCode = cData[0];
                if (dicSpCommandData.ContainsKey(RtCode))
                {
                    RtMsg = dicSpCommandData[RtCode];
                }

                //错误位置
                int i = 1;
                // Scans the bytes after the result code for a 1 followed by another byte and takes
                // that next byte as ErrorIndex. For example, the reply 02 01 05 sets ErrorIndex to
                // 5. A later pair overwrites an earlier one, and a 1 in the last position is
                // ignored.
                while (i < cData.Length)
                {
                    if (1 == cData[i] && i + 1 < cData.Length)
                    {
                        i++;
                        this.errorIndex = cData[i];
                        i++;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
    }
}
