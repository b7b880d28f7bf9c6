/*
 * Builds the payload of a command that configures HTTP reporting on the reader, and reads the
 * one-byte result. pack writes five fixed fields first. After them come a tagged, length-prefixed
 * entry for each non-empty URL and then one for each non-empty ATMA string, in a fixed order. Null
 * or empty optional entries are left out entirely rather than sent with zero length. ackUnpack
 * maps the reply code to text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetHttpReport : Message
    {
        #region property
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        private UInt16 cycle;
        public UInt16 Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }

        private byte format;
        public byte Format
        {
            get { return format; }
            set { format = value; }
        }

        private UInt16 timeout;
        public UInt16 Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        private byte cacheOnOff;
        public byte CacheOnOff
        {
            get { return cacheOnOff; }
            set { cacheOnOff = value; }
        }

        /// <summary>
        /// Each URL is tagged with its 1-based position in the list. The tag is written in 8 bits,
        /// so positions above 255 do not fit.
        /// </summary>
        private List<string> lsUrl;
        public List<string> LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }

        private string aTMAKey;
        public string ATMAKey
        {
            get { return aTMAKey; }
            set { aTMAKey = value; }
        }

        private string aTMAOrganization;
        public string ATMAOrganization
        {
            get { return aTMAOrganization; }
            set { aTMAOrganization = value; }
        }

        private string aTMATenant;
        public string ATMATenant
        {
            get { return aTMATenant; }
            set { aTMATenant = value; }
        }

        private string aTMASitey;
        public string ATMASitey
        {
            get { return aTMASitey; }
            set { aTMASitey = value; }
        }
        #endregion

        public MsgAppSetHttpReport()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 0x29;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            // Fixed header: on/off byte, 16-bit cycle, format byte, 16-bit timeout and cache
            // on/off byte. That makes 7 bytes, whatever the other properties hold.
            Util.ConvertIntToBitArray(this.onOff, 8).CopyTo(temp, index);
            index += 8;

            Util.ConvertIntToBitArray(this.cycle, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.format, 8).CopyTo(temp, index);
            index += 8;

            Util.ConvertIntToBitArray(this.timeout, 16).CopyTo(temp, index);
            index += 16;

            Util.ConvertIntToBitArray(this.cacheOnOff, 8).CopyTo(temp, index);
            index += 8;

            if (this.lsUrl != null && this.lsUrl.Count > 0)
            {
                // A skipped empty entry keeps its position number. For ["a", "", "bc"] the entries
                // sent are tag 1, length 1, 'a', and then tag 3, length 2, 'b', 'c'.
                for (int i = 1; i <= this.lsUrl.Count; i++)
                {
                    if (!String.IsNullOrEmpty(this.lsUrl[i - 1]))
                    {
                        Util.ConvertIntToBitArray((uint)i, 8).CopyTo(temp, index);
                        index += 8;
                        // The 16-bit length counts characters. It matches the byte count because
                        // ASCII encoding gives one byte per character.
                        Util.ConvertIntToBitArray((uint)this.lsUrl[i - 1].Length, 16).CopyTo(temp, index);
                        index += 16;
                        byte[] m = ASCIIEncoding.ASCII.GetBytes(this.lsUrl[i - 1]);
                        Util.ConvertByteArrayToBitArray(m).CopyTo(temp, index);
                        index += (m.Length * 8);
                    }
                    else { }
                }
            }
            else { }

            if (!String.IsNullOrEmpty(this.aTMAKey))
            {
                // The ATMA entries have the same shape as the URL entries, with fixed tags 0x10 to
                // 0x13. These tags stay distinct from URL position tags while the list holds fewer
                // than 16 URLs.
                Util.ConvertIntToBitArray(0x10, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray((uint)this.aTMAKey.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] m = ASCIIEncoding.ASCII.GetBytes(this.aTMAKey);
                Util.ConvertByteArrayToBitArray(m).CopyTo(temp, index);
                index += (m.Length * 8);
            }
            else { }
            if (!String.IsNullOrEmpty(this.aTMAOrganization))
            {
                Util.ConvertIntToBitArray(0x11, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray((uint)this.aTMAOrganization.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] m = ASCIIEncoding.ASCII.GetBytes(this.aTMAOrganization);
                Util.ConvertByteArrayToBitArray(m).CopyTo(temp, index);
                index += m.Length * 8;
            }
            else { }
            if (!String.IsNullOrEmpty(this.aTMATenant))
            {
                Util.ConvertIntToBitArray(0x12, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray((uint)this.aTMATenant.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] m = ASCIIEncoding.ASCII.GetBytes(this.aTMATenant);
                Util.ConvertByteArrayToBitArray(m).CopyTo(temp, index);
                index += m.Length * 8;
            }
            else { }
            if (!String.IsNullOrEmpty(this.aTMASitey))
            {
                Util.ConvertIntToBitArray(0x13, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray((uint)this.aTMASitey.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] m = ASCIIEncoding.ASCII.GetBytes(this.aTMASitey);
                Util.ConvertByteArrayToBitArray(m).CopyTo(temp, index);
                index += m.Length * 8;
            }
            else { }

            // Keeps only the bits written. With no URLs and no ATMA strings the payload is the 7
            // header bytes.
            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Codes other than 0 and 1 leave RtMsg unchanged. A reply that is not a single byte is
            // ignored.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
