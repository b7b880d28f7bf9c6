using DrataVel.Reader.Api.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Power calibration.
    /// </summary>
    public class MsgTestPowerCalibration : Message
    {
        private byte childFreqRange;
        /// <summary>
        /// Specify the region you want to calibration, see the document your hardware model provides.
        /// <para>You can get it from the result of the MsgTestPowerCalibrationGet().</para>
        /// </summary>
        public byte ChildFreqRange
        {
            get { return childFreqRange; }
            set { childFreqRange = value; }
        }

        private byte power;
        /// <summary>
        /// Specify a power needs to be calibration.
        /// <para>You can get it from the result of the MsgTestPowerCalibrationGet().</para>
        /// </summary>
        public byte Power
        {
            get { return power; }
            set { power = value; }
        }

        private byte powerParam;
        /// <summary>
        /// Specify an ADC value related to a power.
        /// </summary>
        public byte PowerParam
        {
            get { return powerParam; }
            set { powerParam = value; }
        }

        /// <summary>
        /// 0x00: Delete
        /// <para>0x01: Update</para>
        /// </summary>
        private byte optionType;
        public byte OptionType
        {
            get { return optionType; }
            set { optionType = value; }
        }

        /// <summary>
        /// 0xff marks UpADC as unset, and pack then omits the tagged field. As a result the value
        /// 0xff itself is never sent.
        /// </summary>
        private byte upADC = 0xff;
        /// <summary>
        /// Specify a ADC value after the UHF RF radio power amplifier.
        /// </summary>
        public byte UpADC
        {
            get { return upADC; }
            set { upADC = value; }
        }

        private ushort valueADC;
        public ushort ValueADC
        {
            get { return valueADC; }
            set { valueADC = value; }
        }

        public MsgTestPowerCalibration()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 3
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// The payload is four single bytes in fixed order, then an optional tag 0x01 followed by
        /// UpADC. Without UpADC it is 4 bytes; with it, 6.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(childFreqRange, 8).CopyTo(barr, index);
            index += 8;

            Util.ConvertIntToBitArray(power, 8).CopyTo(barr, index);
            index += 8;

            Util.ConvertIntToBitArray(powerParam, 8).CopyTo(barr, index);
            index += 8;

            Util.ConvertIntToBitArray(optionType, 8).CopyTo(barr, index);
            index += 8;

            if (0xff != upADC)
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(barr, index);
                index += 8;

                Util.ConvertIntToBitArray(upADC, 8).CopyTo(barr, index);
                index += 8;
            }

            // Trims the oversized bit buffer to the bits actually written, so cData and len cover
            // only the payload.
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
                { 0x01, "Save failure." },
                { 0x02, "Other error." }
            };

            // Byte 0 is the status. RtMsg is set only for the listed codes and keeps its earlier
            // value for any other code.
            if (cData != null && cData.Length >= 1)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }

                // A reply of 4 or more bytes carries tagged fields after the status. Tag 0x01 is
                // followed by a 16-bit ADC value, so a reply of 00, 01, x, y sets ValueADC from x
                // and y. Any other tag byte is skipped on its own.
                if (cData.Length >= 4)
                {
                    int index = 8;
                    BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                    while (index < cData.Length * 8)
                    {
                        if ((byte)Util.CalculateVal(ref barr, ref index, 8) == 0x01)
                        {
                            valueADC = (ushort)Util.CalculateVal(ref barr, ref index, 16);
                        }
                    }
                }
            }
        }
    }
}
