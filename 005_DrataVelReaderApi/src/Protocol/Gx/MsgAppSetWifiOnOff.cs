/*
 * Builds the payload that turns the Wi-Fi function on or off and reads the one-byte reply. pack
 * copies OnOff into a single byte, so the packed payload is one byte and m becomes its length. A
 * one-byte reply of 0 or 1 sets RtCode and RtMsg from the table. Any other code sets RtCode alone,
 * and other reply lengths leave both unchanged.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 打开或关闭WIFI功能，重启后有效。
    /// </summary>
    public class MsgAppSetWifiOnOff : Message
    {
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        public MsgAppSetWifiOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x37;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] send = new bool[Message.BUFFER_SIZE * 8];
            int l = 0;

            Util.ConvertIntToBitArray(onOff, 8).CopyTo(send, l);
            l += 8;

            // Only 8 bits are written, so trimming leaves exactly the OnOff byte for cData.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "Other error.");

            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (rtMsgLists.ContainsKey(RtCode))
                {
                    RtMsg = rtMsgLists[RtCode];
                }
            }
        }
    }
}
