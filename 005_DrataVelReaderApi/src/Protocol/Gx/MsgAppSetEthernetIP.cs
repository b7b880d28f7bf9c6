using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetEthernetIP : Message
    {
        #region property
        /// <summary>
        /// First payload byte. Only the value 1 makes pack append the five tagged addresses; any
        /// other value sends this byte alone.
        /// </summary>
        private byte autoIp;
        public byte AutoIp
        {
            get { return autoIp; }
            set { autoIp = value; }
        }
        private string iP = "0.0.0.0";
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        private string mask = "0.0.0.0";
        public string Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        private string gateway = "0.0.0.0";
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        private string dns1 = "0.0.0.0";
        public string Dns1
        {
            get { return dns1; }
            set { dns1 = value; }
        }
        private string dns2 = "0.0.0.0";
        public string Dns2
        {
            get { return dns2; }
            set { dns2 = value; }
        }
        #endregion

        public MsgAppSetEthernetIP()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 4;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            // Scratch buffer of BUFFER_SIZE bytes, counted in bits. index counts the bits filled,
            // and every field adds a multiple of 8, so the trimmed result is whole bytes.
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            Util.ConvertIntToBitArray(this.autoIp, 8).CopyTo(temp, index);
            index += 8;
            // Each address goes out as a one-byte tag (1 IP, 2 mask, 3 gateway, 4 DNS1, 5 DNS2)
            // and then one byte per dotted part. A four-part address takes 5 bytes, so the full
            // payload is 1 + 5 × 5 = 26 bytes.
            if (this.autoIp == 1)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(temp, index);
                index += 8;
                foreach (string item in this.iP.Split('.'))
                {
                    // Each part must parse as 0–255, or byte.Parse throws; for example "256" or an
                    // empty part. A string with more or fewer than four parts changes the length
                    // sent.
                    Util.ConvertIntToBitArray(byte.Parse(item), 8).CopyTo(temp, index);
                    index += 8;
                }

                Util.ConvertIntToBitArray(2, 8).CopyTo(temp, index);
                index += 8;
                foreach (string item in this.mask.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(item), 8).CopyTo(temp, index);
                    index += 8;
                }

                Util.ConvertIntToBitArray(3, 8).CopyTo(temp, index);
                index += 8;
                foreach (string item in this.gateway.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(item), 8).CopyTo(temp, index);
                    index += 8;
                }

                Util.ConvertIntToBitArray(4, 8).CopyTo(temp, index);
                index += 8;
                foreach (string item in this.dns1.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(item), 8).CopyTo(temp, index);
                    index += 8;
                }

                Util.ConvertIntToBitArray(5, 8).CopyTo(temp, index);
                index += 8;
                foreach (string item in this.dns2.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(item), 8).CopyTo(temp, index);
                    index += 8;
                }
            }
            else { }
            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Codes outside this table leave RtMsg as it was. A reply that is not exactly one byte
            // leaves both RtCode and RtMsg unchanged.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0, "Success." }, { 1, "Parameter error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
