/*
 * Reads the reader's WIFI address settings, and the request can optionally name a network id. pack
 * writes nothing unless NetworkId was changed from its UInt32.MaxValue default. Otherwise it
 * writes a 1-byte tag of 1 and then the 32-bit id. ackUnpack reads a 1-byte AutoIp flag, then five
 * IPv4 addresses of four bytes each, 21 bytes in all, and formats each address as dotted decimal.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：获取/设置WIFI IP
    /// 
    /// </summary>
    public class MsgAppGetWifiIp : Message
    {
        /// <summary>
        /// 自动IP
        /// </summary>
        public byte AutoIp { get; set; }
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string Mask { get; set; }
        /// <summary>
        /// 网关
        /// </summary>
        public string Gateway { get; set; }
        /// <summary>
        /// DNS1
        /// </summary>
        public string Dns1 { get; set; }
        /// <summary>
        /// DNS2
        /// </summary>
        public string Dns2 { get; set; }
        /// <summary>
        /// UInt32.MaxValue means unset, and pack leaves the field out for that value, so the id
        /// UInt32.MaxValue itself cannot be sent.
        /// </summary>
        public UInt32 NetworkId { get; set; }

        public MsgAppGetWifiIp()
        {
            //无效值，不设置
            NetworkId = UInt32.MaxValue;

            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppGetWifiIp;
                ag = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 由数据内容得到字节数组
        /// </summary>
        public override void pack()
        {
            // This is a scratch bit buffer of BUFFER_SIZE bytes, and only the first pos bits are
            // copied out below.
            bool[] tmpBuff = new bool[Message.BUFFER_SIZE * 8];
            int pos = 0;

            // When NetworkId is left unset, nothing is written and pos stays 0.
            if (UInt32.MaxValue != NetworkId)
            {
                // Tag byte 1 comes before the id, so a request with an id is 8 + 32 = 40 bits, or
                // 5 bytes.
                BitArray ba_NetworkId = Util.ConvertIntToBitArray(1, 8);
                ba_NetworkId.CopyTo(tmpBuff, pos);
                pos = pos + 8;

                ba_NetworkId = Util.ConvertIntToBitArray(NetworkId, 32);
                ba_NetworkId.CopyTo(tmpBuff, pos);
                pos = pos + 32;
            }

            // 复制到数组
            bool[] buff = new bool[pos];
            Array.Copy(tmpBuff, 0, buff, 0, pos);
            cData = Util.ConvertBitArrayToByteArray(buff);
            ag = cData.Length;
        }

        /// <summary>
        /// 消息解包
        /// </summary>
        public override void ackUnpack()
        {
            if (null != cData && 0 < cData.Length)
            {
                int pos = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(cData);
                // Fields are read in fixed order from bit 0, and each read advances pos by 8 bits.
                // AutoIp is byte 0 and the IP is bytes 1 to 4.
                AutoIp = (byte)Util.CalculateVal(ref ba, ref pos, 8);  //AutoIp

                // Each octet is cast to byte and joined with '.', so four octets a, b, c, d become
                // the string "a.b.c.d".
                IP = ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.' //IP
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString();

                // Mask takes bytes 5 to 8, Gateway bytes 9 to 12, Dns1 bytes 13 to 16 and Dns2
                // bytes 17 to 20.
                Mask = ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.' //子网掩码
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString();

                Gateway = ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.' //网关
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString();

                Dns1 = ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.' //DNS1
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString();

                Dns2 = ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.' //DNS2
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString() + '.'
                    + ((byte)Util.CalculateVal(ref ba, ref pos, 8)).ToString();
                // RtCode is set to 0 for any non-empty reply, since the layout has no status byte.
                RtCode = (byte)0;
            }
        }
    }
}
