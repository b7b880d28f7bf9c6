/*
 * Reads or sets the reader's 4G switch, with the same byte layout as the GPS switch message. A
 * request is RwType alone, or when RwType is 1, RwType followed by a constant 1 and the OnOff
 * byte. A reply begins with a status byte that is mapped to text. It may also hold a type byte and
 * the switch state, which ackUnpack copies to OnOff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：4G开关设置
    /// </summary>
    public class MsgAppNet4G : Message
    {
        /// <summary>
        /// 设置读写器4G开关
        /// 读取：0xFF,
        /// 关 ：0,
        /// 开 ：1
        /// </summary>
        public byte RwType { get; set; }
        /// <summary>
        ///设置读写器4G开关
        /// 0-off, 1-on
        /// </summary>
        public byte OnOff { get; set; }

        public MsgAppNet4G()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppNet4G;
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
            // The bit buffer holds up to BUFFER_SIZE bytes, and only the first start bits become
            // the payload.
            bool[] buff = new bool[8 * Message.BUFFER_SIZE];
            int start = 0;
            BitArray temp = null;

            //RwType 8bits
            temp = Util.ConvertIntToBitArray(RwType, 8);
            temp.CopyTo(buff, start);
            start += 8;

            // Only the value 1 adds the two extra bytes. A read request (0xFF) and an RwType of 0
            // both produce a 1-byte payload, while RwType 1 gives 3 bytes.
            if (1 == RwType)
            {
                //set reader 4G
                //OnOff
                temp = Util.ConvertIntToBitArray(1, 8);
                temp.CopyTo(buff, start);
                start += 8;
                temp = Util.ConvertIntToBitArray(OnOff, 8);
                temp.CopyTo(buff, start);
                start += 8;

            }
            //convert to byte[]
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
            // Any code outside SUCCESS and FAILED is kept in RtCode, and RtMsg is left as it was.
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
                // A reply shorter than 3 bytes updates only the status, and OnOff keeps its
                // previous value.
                if (cData.Length >= 3)
                {
                    //应答由三个字节数组成，一个字节表示状态标识；一个字节表示类型；一个字节表示4G开关
                    BitArray ba = Util.ConvertByteArrayToBitArray(cData);
                    // The reader skips bit 0 to bit 7 (the status byte), then discards the type
                    // byte, so OnOff is taken from cData[2].
                    int pos = 1 * 8;
                    Util.CalculateVal(ref ba, ref pos, 8);
                    OnOff = (byte)Util.CalculateVal(ref ba, ref pos, 8);
                }
            }

        }

    }
}
