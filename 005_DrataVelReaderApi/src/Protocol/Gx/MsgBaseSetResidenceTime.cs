/*
 * Packs the residence-time command as a list of tagged fields and decodes the reader's one-byte
 * result. The body is tag 0x01 with the 16-bit AntTime, then tag 0x02 with the 16-bit
 * FrequencyTime. It continues with one entry per antenna in DicAntTime, each tagged with the port
 * key plus 0x10, and ends with the 0xFF persistence pair when IsPersistence is 0. pack trims its
 * bit buffer to the bits written and stores the bytes in cData with their count in m. ackUnpack
 * maps the single reply byte into RtCode and RtMsg.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 命令0xE0:设置FAST模式下驻留时间与调频时间
    /// </summary>
    public class MsgBaseSetResidenceTime : Message
    {
        #region Private Variables

        /// <summary>
        /// Written on every pack under tag 0x01, even when left at 0.
        /// </summary>
        private ushort antTime;
        /// <summary>
        /// Written on every pack under tag 0x02, even when left at 0.
        /// </summary>
        private ushort frequencyTime;
        /// <summary>
        /// Optional per-antenna times. When null the section is skipped, and an empty map adds
        /// nothing.
        /// </summary>
        private Dictionary<byte, ushort> dicAntTime = null;
        
        /// <summary>
        /// 是否掉电保存 0:否；1：是
        /// </summary>
        private int isPersistence = 1;

        #endregion Private Variables

        #region Public Variables

        /// <summary>
        /// 天线驻留时间字典
        /// </summary>
        public Dictionary<byte, ushort> DicAntTime
        {
            get
            {
                return dicAntTime;
            }
            set
            {
                dicAntTime = value;
            }
        }

        /// <summary>
        ///FAST模式下的天线驻留时间，单位：毫秒
        /// </summary>
        public ushort AntTime
        {
            get
            {
                return antTime;
            }
            set
            {
                antTime = value;
            }
        }

        /// <summary>
        /// FAST模式下的工作信道间调频时间，单位：毫秒
        /// </summary>
        public ushort FrequencyTime
        {
            get
            {
                return frequencyTime;
            }
            set
            {
                frequencyTime = value;
            }
        }

        /// <summary>
        /// 是否掉电保存 0:否；1：是
        /// </summary>
        public int IsPersistence
        {
            get
            {
                return isPersistence;
            }
            set
            {
                isPersistence = value;
            }
        }

        #endregion Public Variables

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the residence-time id. m is 0 until pack runs.
        /// </summary>
        public MsgBaseSetResidenceTime()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_SET_RESIDENCE_TIME;
                m = 0x00;
            }
            catch (Exception ex)
            {
            }
        }

        public override void pack()
        {
            // The fixed part takes 6 bytes. Each map entry adds 3 bytes and the persistence pair
            // adds 2, and all of it must fit in BUFFER_SIZE bytes.
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            int bitPos = 0;

            // With AntTime 50 and FrequencyTime 10, the fixed part is tag 01, the two bytes for
            // 50, tag 02, then the two bytes for 10.
            Util.ConvertIntToBitArray((uint)0x01, 8).CopyTo(bitBuffer, bitPos);
            bitPos += 8;
            
            Util.ConvertIntToBitArray((uint)antTime, 16).CopyTo(bitBuffer, bitPos);
            bitPos += 16;

            Util.ConvertIntToBitArray((uint)0x02, 8).CopyTo(bitBuffer, bitPos);
            bitPos += 8;

            Util.ConvertIntToBitArray((uint)frequencyTime, 16).CopyTo(bitBuffer, bitPos);
            bitPos += 16;

            if (null != dicAntTime)
            {
                foreach (KeyValuePair<byte, ushort> kv in dicAntTime)
                {
                    // The tag is the key plus 0x10, cast to byte, so key 1 gives tag 0x11. Because
                    // of the cast, a key above 0xEF wraps past 0xFF to a low tag.
                    Util.ConvertIntToBitArray((byte)(kv.Key + 0x10), 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;

                    Util.ConvertIntToBitArray((uint)kv.Value, 16).CopyTo(bitBuffer, bitPos);
                    bitPos += 16;
                }
            }

            // Only a value of 0 is sent. Any other value, including the default 1, adds nothing.
            if (isPersistence == 0)
            {
                Util.ConvertIntToBitArray((uint)0xFF, 8).CopyTo(bitBuffer, bitPos);
                bitPos += 8;
                Util.ConvertIntToBitArray((uint)isPersistence, 8).CopyTo(bitBuffer, bitPos);
                bitPos += 8;
            }
            // Determine the message body length
            bool[] resMsgMod = new bool[bitPos];
            // Copies only the written bits. For example, two antenna entries plus persistence 0
            // give 6 + 6 + 2 = 14 bytes, so m becomes 14.
            Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(resMsgMod);
            m = cData.Length;
        }

        /// <summary>
        /// Decodes only a reply of exactly one byte. Codes 0 to 2 get text; any other code leaves
        /// RtMsg unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicSetResiTimeData = new Dictionary<byte, string>() {
                {0, "Success."},//成功
                {1, "Parameter reader is not supported."},//参数不支持
                {2, "Save failure."}//保存失败
            };

            if (null != cData && cData.Length == 1)
            {
                RtCode = cData[0];
                if (dicSetResiTimeData.ContainsKey(RtCode))
                {
                    RtMsg = dicSetResiTimeData[RtCode];
                }
            }

        }
    }
}
