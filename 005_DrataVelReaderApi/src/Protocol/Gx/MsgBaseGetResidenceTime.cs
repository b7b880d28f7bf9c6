/*
 * Parses the reader's dwell times from a reply: a general antenna dwell time, a frequency-point
 * dwell time, and per-antenna dwell times for up to 16 antennas. ackUnpack reads tag bytes in a
 * loop. Each known tag is followed by a 16-bit value and is routed to a field or into DicAntTime.
 * RtCode is set to 0 once the whole payload has been consumed.
 */
using System;
using System.Collections;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 读取天线驻留时间和频点驻留时间
    /// </summary>
    public class MsgBaseGetResidenceTime : Message
    {
        private ushort antennaResidence;
        public ushort AntennaResidence
        {
            get { return antennaResidence; }
            set { antennaResidence = value; }
        }

        private ushort frequencyPointResidence;
        public ushort FrequencyPointResidence
        {
            get { return frequencyPointResidence; }
            set { frequencyPointResidence = value; }
        }

        /// <summary>
        /// Keyed by antenna number 1 to 16. It stays null until a non-empty reply is unpacked.
        /// </summary>
        private Dictionary<byte, ushort> dicAntTime = null;
        /// <summary>
        /// 天线驻留时间
        /// </summary>
        public Dictionary<byte, ushort> DicAntTime
        {
            get { return dicAntTime; }
            set { dicAntTime = value; }
        }

        public MsgBaseGetResidenceTime()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xe1;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null or empty cData leaves every field, the dictionary and RtCode unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null)
            {
                if (cData.Length == 0)
                {
                }
                else
                {
                    int len = 0;
                    BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);
                    // A new dictionary is created on each unpack, so entries from an earlier reply
                    // do not carry over.
                    this.DicAntTime = new Dictionary<byte, ushort>();
                    // Each read moves len forward by its width. The loop stops once len / 8
                    // reaches the payload length.
                    while (len / 8 < cData.Length)
                    {
                        byte value = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                        switch (value)
                        {
                            // Tags 0x01 and 0x02 set the two general dwell times. If either tag
                            // appears more than once, the later value wins.
                            case 0x01:
                                this.antennaResidence = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);
                                break;
                            case 0x02:
                                this.frequencyPointResidence = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);
                                break;
                            // Tags 0x11 to 0x20 map to antennas 1 to 16 by subtracting 0x10. For
                            // example, the bytes 13 00 64 store 100 for antenna 3. A tag that
                            // repeats within one reply makes Dictionary.Add throw.
                            case 0x11:
                                this.DicAntTime.Add(0x01, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x12:
                                this.DicAntTime.Add(0x02, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x13:
                                this.DicAntTime.Add(0x03, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x14:
                                this.DicAntTime.Add(0x04, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x15:
                                this.DicAntTime.Add(0x05, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x16:
                                this.DicAntTime.Add(0x06, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x17:
                                this.DicAntTime.Add(0x07, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x18:
                                this.DicAntTime.Add(0x08, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x19:
                                this.DicAntTime.Add(0x09, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1A:
                                this.DicAntTime.Add(0x0A, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1B:
                                this.DicAntTime.Add(0x0B, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1C:
                                this.DicAntTime.Add(0x0C, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1D:
                                this.DicAntTime.Add(0x0D, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1E:
                                this.DicAntTime.Add(0x0E, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x1F:
                                this.DicAntTime.Add(0x0F, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            case 0x20:
                                this.DicAntTime.Add(0x10, (ushort)Util.CalculateVal(ref bitArray, ref len, 16));
                                break;
                            // An unknown tag consumes only its own byte, so the next byte is read
                            // as a tag, not skipped as a value.
                            default:
                                break;
                        }
                    }
                    RtCode = 0;
                }
            }
        }
    }
}
