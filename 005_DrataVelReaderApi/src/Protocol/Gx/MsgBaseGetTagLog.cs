/*
 * Parses the tag log area settings from a reply. The layout is a 16-bit repeat time followed by
 * one RSSI threshold byte, read in that order from the start of cData. RtCode is then set to 0.
 */
using System;
using System.Collections;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取日志区参数
    /// </summary>
    public class MsgBaseGetTagLog : Message
    {
        private uint repeatedTime;
        public uint RepeatedTime
        {
            get { return repeatedTime; }
            set { repeatedTime = value; }
        }

        private byte rssiTV;
        public byte RssiTV
        {
            get { return rssiTV; }
            set { rssiTV = value; }
        }

        public MsgBaseGetTagLog()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x0a;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        public override void ackUnpack()
        {
            // A null or empty cData leaves both fields and RtCode unchanged.
            if (cData != null)
            {
                if (cData.Length == 0)
                {
                }
                else
                {
                    int len = 0;
                    BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);

                    // The value is read as 16 bits even though the field is a uint, so the highest
                    // value it can hold is 65535.
                    repeatedTime = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);
                    rssiTV = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    RtCode = 0;
                }
            }
        }
    }
}
