/*
 * Builds the test command with msgId 0x2B, passing an antenna number and a frequency cursor to the
 * reader and reading a one-byte status back. AntennaNum and FreqCursor must be set before pack,
 * which lays them out as 32 bits followed by 8 bits in cData. ackUnpack uses that same cData, so
 * it only decodes after the reply, exactly one byte long, has replaced the payload.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Gjb 7377.1-2011
    /// </summary>
    public class MsgTestGjbSHRINK:Message

    {
        
        /// <summary>
        /// Written as a full 32-bit field, so the whole uint range is sent unchanged, 0 included.
        /// </summary>
        uint antennaNum;
        /// <summary>
        /// 天线号, 0 表示当前天线
        /// </summary>
        public uint AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }
        /// <summary>
        /// 频率参数光标 0 表示当前参数配置
        /// </summary>
        byte freqCursor;
        /// <summary>
        /// 频率参数光标 0 表示当前参数配置
        /// </summary>
        public byte FreqCursor
        {
            get { return freqCursor; }
            set { freqCursor = value; }
        }

        public MsgTestGjbSHRINK()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x2B;
                m = 0;
            }
            catch
            { }
        }

        public override void pack()
        {
            
            // Sized to the full message buffer; fewer than 40 bits of room would make the CopyTo
            // calls below throw.
            bool[] tmpDataBits = new bool[Message.BUFFER_SIZE * 8];

            int position = 0;


            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(tmpDataBits, position);
            position = position + 32;

            Util.ConvertIntToBitArray(freqCursor, 8).CopyTo(tmpDataBits, position);
            position = position + 8;

            // Keeps the 40 bits actually filled, 32 for the antenna plus 8 for the cursor, before
            // byte conversion.
            bool[] tmpDataBits2 = new bool[position];
            Array.Copy(tmpDataBits, 0, tmpDataBits2, 0, position);

            this.cData = Util.ConvertBitArrayToByteArray(tmpDataBits2);
            this.m = cData.Length;
        }
        
        public override void ackUnpack()
        {
            Dictionary<byte, String> commandResultMap = new Dictionary<byte, string>
            {
                { 0x00, "Success." },
                { 0x01, "Frequency parameter reader is not supported."  },
                { 0x02, "Port parameter reader is not supported."  },
                 { 0x03, "Lock failure."   },
                 { 0x04, "Other error."   }
 
            };

            // Null or any length other than one byte is left undecoded, keeping the previous
            // RtCode and RtMsg.
            if (cData != null && cData.Length == 1)
            {
                
                RtCode = cData[0];
                // For a code above 0x04 RtCode changes, but RtMsg retains its earlier text.
                if (commandResultMap.ContainsKey(RtCode))
                {
                    RtMsg = commandResultMap[RtCode];
                }
            }

        }

    }
}
