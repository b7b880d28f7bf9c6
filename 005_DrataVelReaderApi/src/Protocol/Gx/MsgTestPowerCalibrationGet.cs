using DrataVel.Reader.Api.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Reads back the calibration entry for one frequency range and power. MsgTestPowerCalibration
    /// takes its ChildFreqRange and Power from these results.
    /// </summary>
    public class MsgTestPowerCalibrationGet : Message
    {
        private byte childFreqRange;
        /// <summary>
        /// Specify the region you want to calibration, see the document your hardware model provides.
        /// </summary>
        public byte ChildFreqRange
        {
            get { return childFreqRange; }
            set { childFreqRange = value; }
        }

        private byte power;
        /// <summary>
        /// Specify a power needs to be calibration.
        /// </summary>
        public byte Power
        {
            get { return power; }
            set { power = value; }
        }

        private byte powerParam;
        /// <summary>
        /// This parameter is ADC value related to a power.
        /// <para>It is meaningful, only you used the following encoding to transform the MsgTestPowerCalibrationGet when assembling the response data:
        /// </para>
        /// <para> picBytes[17] = (byte)i;</para>
        /// <para> picBytes[18] = 0xF5;</para>
        /// <para> i++;</para>
        /// </summary>
        public byte PowerParam
        {
            get { return powerParam; }
            set { powerParam = value; }
        }

        public MsgTestPowerCalibrationGet()
        {
            try
            {
                msgType = new MsgType()
                {
                    mt_8_11 = "0101",
                    msgId = 4
                };
                len = 0;
            }
            catch { }
        }

        /// <summary>
        /// The request is two bytes: ChildFreqRange, then Power.
        /// </summary>
        public override void pack()
        {
            bool[] barr = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            Util.ConvertIntToBitArray(childFreqRange, 8).CopyTo(barr, index);
            index += 8;

            Util.ConvertIntToBitArray(power, 8).CopyTo(barr, index);
            index += 8;

            bool[] dest = new bool[index];
            System.Array.Copy(barr, 0, dest, 0, index);
            cData = Util.ConvertBitArrayToByteArray(dest);
            len = cData.Length;
        }

        /// <summary>
        /// The reply has no status byte. Its first three bytes are the range, the power and the ADC
        /// value, and any non-empty reply counts as success because RtCode is forced to 0. A null
        /// or empty reply leaves every field and RtCode unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                int index = 0;
                BitArray barr = Util.ConvertByteArrayToBitArray(cData);
                childFreqRange = (byte)Util.CalculateVal(ref barr, ref index, 8);
                power = (byte)Util.CalculateVal(ref barr, ref index, 8);
                powerParam = (byte)Util.CalculateVal(ref barr, ref index, 8);

                RtCode = 0x00;
            }
        }
    }
}
