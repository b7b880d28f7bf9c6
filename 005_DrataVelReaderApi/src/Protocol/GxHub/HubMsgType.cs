/*
 * Maps the 4-byte message type of hub frames to and from named fields. Byte 0 is pType and byte 1
 * is pVersion. Byte 2 holds bits 15 to 8 as the "0"/"1" strings mt_15 down to mt_8_11, and byte 3
 * is msgId. HubMessage reads mt_13 to decide whether an RS-485 address byte follows.
 */
using System;

using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Protocol.GxHub
{
    /// <summary>
    /// Hub设备命令MsgType
    /// </summary>
    [Serializable]
    public class HubMsgType:MsgType
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        public byte msgId=0xff;//7-0位
        public string mt_8_11 = "0000";//11-8位
        public string mt_12 = "0";
        public string mt_13 = "0";//13 1-(485-模式)0-(非485)
        public string mt_14 = "0";
        public string mt_15 = "0";
        /// <summary>
        /// 消息版本
        /// </summary>
        public byte pVersion = 0x01;
        /// <summary>
        /// 消息类型
        /// </summary>
        public byte pType = (byte)0x0F;

        public HubMsgType()
        {
        }

        /// <param name="data"></param>
        public HubMsgType(byte[] data)
        {
            try
            {
                // Any failure here, a wrong length or null data, is rethrown by the catch below as
                // the same generic type error.
                if (4 != data.Length)
                {
                    throw new Exception("Message type length error.");
                }
                msgId = data[3];

                // Byte 2 is padded to 8 binary digits and split from left to right. For example,
                // 0x21 gives "00100001", so mt_13 is "1" and mt_8_11 is "0001".
                String msgInfo = System.Convert.ToString(data[2], 2);
                msgInfo = msgInfo.PadLeft(8, '0');
                mt_8_11 = msgInfo.Substring(4, 4);
                mt_12 = msgInfo.Substring(3, 1);
                mt_13 = msgInfo.Substring(2, 1);
                mt_14 = msgInfo.Substring(1, 1);
                mt_15 = msgInfo.Substring(0, 1);

                pVersion = data[1];
                pType = data[0];
            }
            catch
            {
                throw new Exception("Message type error.");
            }
        }

        /// <returns></returns>
        public byte[] toBytes()
        {
            byte[] mt = new byte[4];
            try
            {
                // Rebuilds byte 2 from the strings. They must hold only '0' and '1' and total at
                // most 8 characters; otherwise the conversion throws and the array is returned
                // with none of its bytes set.
                byte t8_15 = System.Convert.ToByte(mt_15 + mt_14 + mt_13 + mt_12 + mt_8_11, 2);

                mt[3] = msgId;
                mt[2] = t8_15;
                mt[1] = pVersion;
                mt[0] = pType;
            }
            catch
            {

            }
            return mt;
        }

        /// <returns></returns>
        public uint toUint32()
        {

            // Reads the 4 bytes from toBytes back as one 32-bit value through Util.CalculateVal.
            System.Collections.BitArray bt = Util.ConvertByteArrayToBitArray(toBytes());
            int p = 0;
            return (UInt32)Util.CalculateVal(ref bt, ref p, 32);
        }
    }
}
