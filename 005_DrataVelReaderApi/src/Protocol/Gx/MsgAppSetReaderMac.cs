/*
 * Sends a new Ethernet MAC address to the reader and reads the one-byte result. pack turns the
 * text form into raw bytes through Util.ConvertHexStringToByteArray; ackUnpack maps the reply code
 * to text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetReaderMac : Message
    {
        #region property
        private string ethernetMac;
        public string EthernetMac
        {
            get { return ethernetMac; }
            set { ethernetMac = value; }
        }
        #endregion

        public MsgAppSetReaderMac()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 19;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            // Dashes and dots are stripped and the result is stored back into EthernetMac, so
            // "00-1A-2B-3C-4D-5E" becomes "001A2B3C4D5E". Colons and spaces are not removed.
            // EthernetMac has no default and must be set before pack.
            this.ethernetMac = this.ethernetMac.Replace("-", "");
            this.ethernetMac = this.ethernetMac.Replace(".", "");
            this.cData = Util.ConvertHexStringToByteArray(ethernetMac);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
