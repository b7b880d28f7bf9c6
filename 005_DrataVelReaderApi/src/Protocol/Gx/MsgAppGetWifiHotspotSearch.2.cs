/*
 * Requests a hotspot search and reads the result. pack sends SerialNo as one 32-bit field.
 * ackUnpack reads a 32-bit serial number, then an optional 16-bit length and that many UTF-8 bytes
 * into HotsportData. Both methods work through bit arrays with a running bit position, which is
 * turned into bytes at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：因特网搜索热点
    /// </summary>
    public class MsgAppGetWifiHotspotSearch : Message
    {
        public UInt32 SerialNo { get; set; }
        public string HotsportData { get; set; }

        public MsgAppGetWifiHotspotSearch()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppGetWifiHotspotSearch;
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
            // The scratch buffer is sized in bits for the largest message, and only the first pos
            // bits are kept.
            bool[] tmpBuff = new bool[Message.BUFFER_SIZE * 8];
            int pos = 0;

            //searchno
            BitArray ba_CycleCount = Util.ConvertIntToBitArray(SerialNo, 32);
            ba_CycleCount.CopyTo(tmpBuff, pos);
            pos = pos + 32;

            // 复制到数组
            bool[] buff = new bool[pos];
            Array.Copy(tmpBuff, 0, buff, 0, pos);
            // With one 32-bit field the payload is 4 bytes, so ag becomes 4.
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
                SerialNo = (UInt32)Util.CalculateVal(ref ba, ref pos, 32);
                // After the serial, pos is 32, so the length is read only when the reply has more
                // than 4 bytes. A bare 4-byte reply leaves HotsportData unchanged.
                if (pos / 8 < cData.Length)
                {
                    UInt16 datalen = (UInt16)Util.CalculateVal(ref ba, ref pos, 16);
                    if (datalen > 0)
                    {
                        byte[] data = new byte[datalen];
                        // The data starts at byte pos / 8, which is offset 6 after the 4-byte
                        // serial and 2-byte length.
                        Array.Copy(cData, pos / 8, data, 0, datalen);
                        HotsportData = Encoding.UTF8.GetString(data);
                        pos += datalen * 8;
                    }
                }
                // RtCode is set to 0 for any non-empty reply, since no status byte is read.
                RtCode = (byte)0;
            }
        }

    }
}
