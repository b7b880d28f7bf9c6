/*
 * Builds the payload that sets the reader's RS-485 address and, optionally, its baud rate, and
 * reads the one-byte result code.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetRs485 : Message
    {

        #region property
        private byte address;
        public byte Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// 0xff means no baud rate is sent. While BaudRate holds 0xff, pack sends only the address
        /// byte, so a baud value of 0xff itself cannot be sent.
        /// </summary>
        private byte baudRate = 0xff;
        public byte BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }
        #endregion
        public MsgAppSetRs485()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 21;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(this.Address, 8).CopyTo(temp, index);
            index += 8;

            // With a baud rate set, the payload is the address, tag 1 and the baud value, 3 bytes.
            // For example, address 5 and baud 3 give 05 01 03; otherwise the payload is the
            // address byte alone.
            if (this.baudRate != 0xff)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(this.baudRate, 8).CopyTo(temp, index);
                index += 8;
            }
            else { }
            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Only codes 0 and 1 get text; a reply of any other length changes nothing.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
