/*
 * Builds the payload that configures the Wiegand output and reads the one-byte reply. pack always
 * writes three bytes (switch, format, content), then up to two optional tagged fields: tag 1 with
 * the 16-bit pulse width and tag 2 with the 16-bit pulse interval. Each optional field is sent
 * only when its value differs from 0xFFFF, which is also its default. With defaults the payload is
 * 3 bytes; with both set it is 3 + 3 + 3 = 9 bytes.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置韦根
    /// </summary>
    public class MsgAppSetWiegand : Message
    {
        // 参数
        private byte wiganSwitch;
        public byte WiganSwitch
        {
            get { return wiganSwitch; }
            set { wiganSwitch = value; }
        }
        private byte wiganFormat;
        public byte WiganFormat
        {
            get { return wiganFormat; }
            set { wiganFormat = value; }
        }
        private byte wiganContent;
        public byte WiganContent
        {
            get { return wiganContent; }
            set { wiganContent = value; }
        }
        /// <summary>
        /// 0xFFFF marks this value as unset and is tested in pack, so 0xFFFF itself can never be
        /// sent as a width or interval.
        /// </summary>
        private ushort pulseWidth = 0xFFFF;
        public ushort PulseWidth
        {
            get { return pulseWidth; }
            set { pulseWidth = value; }
        }
        private ushort symbolPeriod = 0xFFFF;
        public ushort SymbolPeriod
        {
            get { return symbolPeriod; }
            set { symbolPeriod = value; }
        }
        public MsgAppSetWiegand()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x0D;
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

            Util.ConvertIntToBitArray(wiganSwitch, 8).CopyTo(send, l);
            l += 8;

            Util.ConvertIntToBitArray(wiganFormat, 8).CopyTo(send, l);
            l += 8;

            Util.ConvertIntToBitArray(wiganContent, 8).CopyTo(send, l);
            l += 8;
            // Example: PulseWidth = 100 with SymbolPeriod left at its default adds 1 tag byte and
            // 2 value bytes, giving a 6-byte payload.
            if (pulseWidth != 0xFFFF)
            {
                //脉冲宽度
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(send, l);
                l += 8;

                Util.ConvertIntToBitArray(pulseWidth, 16).CopyTo(send, l);
                l += 16;
            }

            // Tested independently of the pulse width, so either optional field can be sent
            // without the other.
            if (symbolPeriod != 0xFFFF)
            {
                //脉冲间隔
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
                l += 8;

                Util.ConvertIntToBitArray(symbolPeriod, 16).CopyTo(send, l);
                l += 16;
            }



            // Trims to the written bits, so the payload length follows whichever optional fields
            // were included.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;

        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "Wigan reader is not supported.");
            rtMsgLists.Add(0x02, "Parameter error.");

            // This reply table has three codes (0 to 2). Only a one-byte reply is read, and
            // unknown codes set RtCode without RtMsg.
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
