/*
 * Queries whether WIFI is on. pack writes nothing, so the request carries no payload. ackUnpack
 * accepts only a one-byte reply, copies it to OnOff and sets RtCode to 0.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 消息：获取/设置是否WIFI开启
    /// 
    /// </summary>
    public class MsgAppGetWifiOnOff : Message
    {
        /// <summary>
        /// 0-off,1-on
        /// </summary>
        public byte OnOff { get; set; }

        public MsgAppGetWifiOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = 9;
                msgType.msgId = (byte)MessageType.MsgAppGetWifiOnOff;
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
            // A reply of any other length leaves OnOff and RtCode as they were.
            if (null != cData && cData.Length == 1)
            {
                OnOff = cData[0];
                RtCode = (byte)0;
            }
        }
    }
}
