/*
 * Builds the body of the set-power command from a map of antenna port to power value, with two
 * optional trailing parameters, and decodes the reader's one-byte reply. The constructor fixes the
 * message type and id and sets the length m to 0. pack reads the fields into a bit buffer, trims
 * the buffer to the bits written, and stores the bytes in cData with their count in m, so the
 * properties must be set before pack is called. ackUnpack expects cData to hold the reply and
 * fills RtCode and RtMsg from it.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseSetPower : Message
    {
        #region Private Variables

        /// <summary>
        /// Port-to-power pairs. While this is null or empty, pack writes nothing, including the
        /// optional persistence and flag pairs.
        /// </summary>
        private Dictionary<byte, byte> dicPower = null;
        /// <summary>
        /// Defaults to 1. Only the value 0 makes pack append the 0xFF-tagged pair.
        /// </summary>
        private int isPersistence = 1;
        /// <summary>
        /// 0xFF means unset. Any other value makes pack append it under tag 0xFE.
        /// </summary>
        private byte flag = 0xff;

        #endregion Private Variables

        #region Public Variables

        /// <summary>
        ///天线功率字典
        /// </summary>
        public Dictionary<byte, byte> DicPower
        {
            get
            {
                return dicPower;
            }
            set
            {
                dicPower = value;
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

        public byte Flag
        {
            get
            {
                return flag;
            }
            set
            {
                flag = value;
            }
        }

        #endregion Public Variables

        /// <summary>
        /// Sets mt_8_11 to "0010" and msgId to the set-power id. m stays 0 until pack writes a
        /// body.
        /// </summary>
        public MsgBaseSetPower()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (Byte)MSG_ID.MSG_ID_SET_POWER;
                m = 0x00;
            }
            catch (Exception ex)
            {
            }
        }

        public override void pack()
        {
            // With no power map, cData and m are left as they were.
            if (null != dicPower && dicPower.Count > 0)
            {
                // Holds one bool per bit, sized from BUFFER_SIZE bytes. Each map entry takes 16
                // bits, and each optional pair takes 16 more.
                bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
                int bitPos = 0;

                // Each entry is a key byte followed by a value byte, in the dictionary's
                // enumeration order. For example, {1:30, 2:25} gives the bytes 01 1E 02 19.
                foreach (KeyValuePair<byte, byte> kv in dicPower)
                {
                    Util.ConvertIntToBitArray((uint)kv.Key, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                    Util.ConvertIntToBitArray((uint)kv.Value, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                }

                if (isPersistence == 0)
                {
                    Util.ConvertIntToBitArray((uint)0xFF, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                    Util.ConvertIntToBitArray((uint)isPersistence, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                }

                if (flag != 0xFF)
                {
                    Util.ConvertIntToBitArray((uint)0xFE, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                    Util.ConvertIntToBitArray((uint)flag, 8).CopyTo(bitBuffer, bitPos);
                    bitPos += 8;
                }

                // Determine the message body length
                bool[] resMsgMod = new bool[bitPos];
                // Copies only the bits actually written, so cData and m match the packed length.
                // For example, two ports plus IsPersistence 0 gives 48 bits, which is 6 bytes.
                Array.Copy(bitBuffer, 0, resMsgMod, 0, bitPos);
                cData = Util.ConvertBitArrayToByteArray(resMsgMod);
                m = cData.Length;
            }
        }

        /// <summary>
        /// Decodes the reply only when it is exactly one byte. RtMsg is set only for codes 0 to 3;
        /// for any other code it keeps its earlier value.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicSetPowerData = new Dictionary<byte, string>() {
                {0, "Success."},//成功
                {1, "Port parameter reader is not supported."},//端口参数不支持
                {2, "Power parameter reader is not supported."},//功率参数不支持
                {3, "Save failure."}//保存失败
            };

            if (null != cData && cData.Length == 1)
            {
                RtCode = cData[0];
                if (dicSetPowerData.ContainsKey(RtCode))
                {
                    RtMsg = dicSetPowerData[RtCode];
                }
            }
        }
    }
}
