/*
 * Writes the device's interface mode together with the settings for that mode, as msgId 0x11 with
 * mt_8_11 "0101". pack always sends the Mode byte, then one tagged group of settings chosen by
 * Mode: the RS485 line settings, the RS232 baud code, or LwnCustom. Settings that belong to the
 * other modes are left out even if they are set. ackUnpack reads a one-byte status.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestWorkingModeSet : Message
    {
        /// <summary>
        /// Only 0x08, 0x09 and 0x0C add a settings group in pack. Any other value is sent on its
        /// own.
        /// </summary>
        private byte mode;
        /// <summary>
        /// 0x08: RS485
        /// <para>0x09: RS232</para>
        /// <para>0x0C: User-defined interface.</para>
        /// </summary>
        public byte Mode {
            get { return mode; }
            set { this.mode = value; }
        }
        /// <summary>
        /// 8: 9600
        /// <para>9: 19200</para>
        /// <para>10: 38400</para>
        /// <para>13: 115200</para>
        /// <para>17: 921600.</para>
        /// </summary>
        private byte rs485Baudrate;
        public byte Rs485Baudrate
        {
            get { return rs485Baudrate; }
            set { rs485Baudrate = value; }
        }

        /// <summary>
        /// The number of data bits:8.
        /// </summary>
        private byte rs485Databits;
        public byte Rs485Databits
        {
            get { return rs485Databits; }
            set { rs485Databits = value; }
        }
        /// <summary>
        /// 0x00: no
        /// <para>0x01: odd</para>
        /// <para>0x02: even.</para>
        /// </summary>
        private byte rs485Parity;
        public byte Rs485Parity
        {
            get { return rs485Parity; }
            set { rs485Parity = value; }
        }
        /// <summary>
        /// The number of stop bits:1.
        /// </summary>
        private byte rs485Stopbits;
        public byte Rs485Stopbits
        {
            get { return rs485Stopbits; }
            set { rs485Stopbits = value; }
        }

        /// <summary>
        /// 8: 9600
        /// <para>9: 19200</para>
        /// <para>10: 38400</para>
        /// <para>13: 115200</para>
        /// <para>17: 921600.</para>
        /// </summary>
        private byte rs232Baudrate;
        public byte Rs232Baudrate
        {
            get { return rs232Baudrate; }
            set { rs232Baudrate = value; }
        }
        /// <summary>
        /// 0x00: Disallow
        /// <para>0x01: 921600</para>
        /// <para>0x02: Allow 56K bits</para>
        /// </summary>
        private byte lwnCustom;
        public byte LwnCustom {
            get { return lwnCustom; }
            set { lwnCustom = value; }
        }

        public MsgTestWorkingModeSet()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x11
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(mode, 8).CopyTo(barr, index);
            index += 8;

            // RS485 sends tag 0x01 and four bytes (baud, data bits, parity, stop bits), 6 bytes in
            // all. For example, Mode 0x08 with baud code 13, 8 data bits, parity 0 and 1 stop bit
            // packs as 08 01 0D 08 00 01.
            if (0x08 == mode)
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(rs485Baudrate, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(rs485Databits, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(rs485Parity, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(rs485Stopbits, 8).CopyTo(barr, index);
                index += 8;
            }
            else if (0x09 == mode)
            {
                // RS232 sends tag 0x02 and only its baud code. Mode 0x09 with Rs232Baudrate 13
                // packs as 09 02 0D.
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(rs232Baudrate, 8).CopyTo(barr, index);
                index += 8;
            }
            else if (0x0c == mode)
            {
                // The user-defined interface sends tag 0x03 and LwnCustom, 3 bytes in all.
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(lwnCustom, 8).CopyTo(barr, index);
                index += 8;
            }

            // With any other Mode, index is 8 here and cData is just the Mode byte.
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

            // Only a reply of exactly 1 byte is read. Other lengths leave RtCode and RtMsg
            // unchanged.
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
