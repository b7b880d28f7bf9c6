/*
 * Writes the device serial number and up to four more text values in one request, sent as msgId
 * 0x10 with mt_8_11 "0101". pack writes each non-empty string as ASCII with a 16-bit length in
 * front. The serial number goes first with no tag, and each other string is preceded by a one-byte
 * tag from 0x01 to 0x04. A property left null or empty is left out of the payload, so the device
 * receives only the values that were set. ackUnpack accepts only a single status byte.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;
using System.Text;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestSerialNoSet : Message
    {
        /// <summary>
        /// Sent first with no tag. If it is null or empty, the payload starts with the tag of
        /// whichever field comes next.
        /// </summary>
        private string imei;
        /// <summary>
        /// IMEI or Serial number;
        /// </summary>
        public string Imei
        {
            get { return imei; }
            set { imei = value; }
        }

        private string tuyaPid;
        /// <summary>
        /// Intelligent PID of the Tuya.
        /// </summary>
        public string TuyaPid
        {
            get { return tuyaPid; }
            set { tuyaPid = value; }
        }

        private string tuyaUuid;
        /// <summary>
        /// Equipment ID of the Tuya.
        /// </summary>
        public string TuyaUuid
        {
            get { return tuyaUuid; }
            set { tuyaUuid = value; }
        }

        private string tuyaAuthKey;
        /// <summary>
        /// AuthKey of the Tuya.
        /// </summary>
        public string TuyaAuthKey
        {
            get { return tuyaAuthKey; }
            set { tuyaAuthKey = value; }
        }

        private string tuyaShortUrl;
        /// <summary>
        /// ShortUrl of the tuya.
        /// </summary>
        public string TuyaShortUrl
        {
            get { return tuyaShortUrl; }
            set { tuyaShortUrl = value; }
        }

        public MsgTestSerialNoSet()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x10
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            // The length written is the character count. This matches the byte count because ASCII
            // encoding gives one byte per character and replaces characters outside ASCII instead
            // of expanding them. Example: Imei "12345" packs as a 16-bit length of 5 followed by 5
            // bytes, 7 bytes in all.
            if (!string.IsNullOrEmpty(imei))
            {
                Util.ConvertIntToBitArray((uint)imei.Length, 16).CopyTo(barr, index);
                index += 16;

                byte[] bytes = Encoding.ASCII.GetBytes(imei);
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(barr, index);
                index += bytes.Length * 8;
            }

            // Each tagged field takes 1 + 2 + length bytes. The tagged fields always appear in tag
            // order 0x01, 0x02, 0x03, 0x04, whichever of them are present.
            if (!string.IsNullOrEmpty(tuyaPid))
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray((uint)tuyaPid.Length, 16).CopyTo(barr, index);
                index += 16;

                byte[] bytes = Encoding.ASCII.GetBytes(tuyaPid);
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(barr, index);
                index += bytes.Length * 8;
            }

            if (!string.IsNullOrEmpty(tuyaUuid))
            {
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray((uint)tuyaUuid.Length, 16).CopyTo(barr, index);
                index += 16;

                byte[] bytes = Encoding.ASCII.GetBytes(tuyaUuid);
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(barr, index);
                index += bytes.Length * 8;
            }

            if (!string.IsNullOrEmpty(tuyaAuthKey))
            {
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray((uint)tuyaAuthKey.Length, 16).CopyTo(barr, index);
                index += 16;

                byte[] bytes = Encoding.ASCII.GetBytes(tuyaAuthKey);
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(barr, index);
                index += bytes.Length * 8;
            }

            if (!string.IsNullOrEmpty(tuyaShortUrl))
            {
                Util.ConvertIntToBitArray(0x04, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray((uint)tuyaShortUrl.Length, 16).CopyTo(barr, index);
                index += 16;

                byte[] bytes = Encoding.ASCII.GetBytes(tuyaShortUrl);
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(barr, index);
                index += bytes.Length * 8;
            }

            // If every string is null or empty, index is still 0 here and an empty bit array goes
            // to the conversion.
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

            // Only a reply of exactly 1 byte is read. Any other length leaves RtCode and RtMsg
            // unchanged, and a status outside the table sets RtCode without a message.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
            }
        }
    }
}
