/*
 * Reads or sets the reader's GPS switch. pack always writes the RwType byte, and only when RwType
 * is 1 does it add a constant 1 byte followed by the OnOff byte. ackUnpack takes the first reply
 * byte as the status code and maps SUCCESS and FAILED to text. When at least three bytes arrive,
 * it also reads OnOff from the third byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    ///  
    ///  消息：GPS设置
    ///  
    /// </summary>
    public class MsgAppGps : Message
    {
        /// <summary>
        /// 设置读写器GPS开关
        /// 读取：0xFF,
        /// 关 ：0,
        /// 开 ：1
        /// </summary>
        public byte RwType { get; set; }
        /// <summary>
        ///设置读写器GPS开关
        /// 0-off, 1-on
        /// </summary>
        public byte OnOff { get; set; }

        public MsgAppGps()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppGps;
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
            bool[] buff = new bool[8 * Message.BUFFER_SIZE];
            int start = 0;
            BitArray temp = null;

            //RwType 8bits
            temp = Util.ConvertIntToBitArray(RwType, 8);
            temp.CopyTo(buff, start);
            start += 8;

            // Only the value 1 adds the switch fields. Both 0xFF and 0 send just the RwType byte,
            // so a request with RwType 0 is 1 byte long and one with RwType 1 is 3 bytes.
            if (1 == RwType)
            {
                //设置读写器参数
                //OnOff
                temp = Util.ConvertIntToBitArray(1, 8);
                temp.CopyTo(buff, start);
                start += 8;
                temp = Util.ConvertIntToBitArray(OnOff, 8);
                temp.CopyTo(buff, start);
                start += 8;

            }

            //转化为Byte数组
            bool[] tbuf = new bool[start];
            Array.Copy(buff, 0, tbuf, 0, start);
            cData = Util.ConvertBitArrayToByteArray(tbuf);
            ag = cData.Length;
        }

        /// <summary>
        /// 消息解包
        /// </summary>
        public override void ackUnpack()
        {
            // Status codes other than SUCCESS and FAILED still set RtCode but leave RtMsg
            // unchanged.
            Dictionary<Byte, string> dic = new Dictionary<Byte, string>();
            dic.Add((byte)COMMON.SUCCESS, "Success");
            dic.Add((byte)COMMON.FAILED, "Failed");

            if (null != cData && cData.Length > 0)
            {
                RtCode = cData[0];
                if (dic.ContainsKey(RtCode))
                {
                    RtMsg = dic[RtCode];
                }
                if (cData.Length >= 3)
                {
                    //应答由三个字节数组成，一个字节表示状态标识；一个字节表示类型；一个字节表示GPS开关
                    BitArray ba = Util.ConvertByteArrayToBitArray(cData);
                    // Reading starts at bit 8 to skip the status byte. The next read discards the
                    // type byte, so OnOff comes from cData[2].
                    int pos = 1 * 8;
                    Util.CalculateVal(ref ba, ref pos, 8);
                    OnOff = (byte)Util.CalculateVal(ref ba, ref pos, 8);
                }
            }

        }

    }
}
