/*
 * Builds a request with message-type group 9 and the WIFI connect-status id, and reads the reply
 * into Essid. The reply holds a 16-bit length followed by that many UTF-8 bytes of network name.
 * pack writes nothing, so ag stays at the 0 set in the constructor.
 */
using System;
using System.Collections;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：获取WIFI连接状态
    /// </summary>
    public class MsgAppGetWifiConnectStatus : Message
    {
        /// <summary>
        /// Stays null when the reply is empty or its length field is zero.
        /// </summary>
        public string Essid { get; set; }

        public MsgAppGetWifiConnectStatus()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppGetWifiConnectStatus;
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
                if (pos / 8 < cData.Length)
                {
                    // Reading the 16-bit length moves pos from 0 to 16, so pos / 8 gives byte
                    // offset 2, where the name begins. For example, a length of 4 copies cData[2]
                    // through cData[5].
                    UInt16 essidLen = (UInt16)Util.CalculateVal(ref ba, ref pos, 16);
                    if (essidLen > 0)
                    {
                        byte[] essidData = new byte[essidLen];
                        Array.Copy(cData, pos / 8, essidData, 0, essidLen);
                        Essid = Encoding.UTF8.GetString(essidData);
                        pos += essidLen * 8;
                    }
                }
            }
        }

    }
}
