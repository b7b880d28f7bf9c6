/*
 * Reads the device's interface mode and serial settings with msgId 0x12 and mt_8_11 "0101". pack
 * leaves the request payload empty. ackUnpack reads six bytes in a set order: Mode, RS485 baud
 * code, data bits, parity, stop bits and RS232 baud code. It then scans any remaining bytes for a
 * 0x03 marker that carries LwnCustom. The reply has no status byte, so RtCode is set to success
 * whenever any data came back.
 */
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestWorkingModeGet : Message
    {
        private byte mode;
        /// <summary>
        /// 0x08: RS485
        /// <para>0x09: RS232</para>
        /// <para>0x0C: User-defined interface.</para>
        /// </summary>
        public byte Mode
        {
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
        /// Keeps its previous value unless the bytes after the first six contain a 0x03 marker.
        /// </summary>
        private byte lwnCustom;
        /// <summary>
        /// 0x00: Disallow
        /// <para>0x01: 921600</para>
        /// <para>0x02: Allow 56K bits</para>
        /// </summary>
        public byte LwnCustom
        {
            get { return lwnCustom; }
            set { lwnCustom = value; }
        }

        public MsgTestWorkingModeGet()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 0x12
                };
                len = 0;
            }
            catch { }
        }

        public override void pack()
        {
        }

        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                // All fields are read in one pass, with index moving 8 bits per byte, so the order
                // of these reads must match the reply layout.
                int index = 0;

                BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                mode = (byte)Util.CalculateVal(ref barr, ref index, 8);
                rs485Baudrate = (byte)Util.CalculateVal(ref barr, ref index, 8);
                rs485Databits = (byte)Util.CalculateVal(ref barr, ref index, 8);
                rs485Parity = (byte)Util.CalculateVal(ref barr, ref index, 8);
                rs485Stopbits = (byte)Util.CalculateVal(ref barr, ref index, 8);
                rs232Baudrate = (byte)Util.CalculateVal(ref barr, ref index, 8);

                // After the sixth byte, bytes are read one at a time. A 0x03 byte makes the next
                // byte LwnCustom, and any other byte is skipped. Example: the reply 08 0D 08 00 01
                // 0D 03 01 gives Mode 0x08, RS485 baud code 13, 8 data bits, parity 0, 1 stop bit,
                // RS232 baud code 13 and LwnCustom 0x01. A 6-byte reply never enters the loop.
                while ((index / 8) < cData.Length)
                {
                    if ((byte)Util.CalculateVal(ref barr, ref index, 8) == 0x03)
                    {
                        lwnCustom = (byte)Util.CalculateVal(ref barr, ref index, 8);
                    }
                }

                RtCode = 0x00;
            }
        }
    }
}
