/*
 * Builds the payload that configures UDP tag reporting and reads the one-byte reply. pack writes
 * the OnOff byte, then three tagged fields in fixed order: tag 1 with the IPv4 report address, tag
 * 2 with the 16-bit UDP port, and tag 3 with the 16-bit cycle. All three are sent whatever OnOff
 * holds, so ReportIp must be set even when reporting is being switched off. A four-part address
 * gives 1 + 5 + 3 + 3 = 12 bytes.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置UDP标签上报
    /// </summary>
    public class MsgAppSetUdpReport : Message
    {
        // 参数
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private string reportIp;
        public string ReportIp
        {
            get { return reportIp; }
            set { reportIp = value; }
        }
        private ushort reportPort;
        public ushort ReportPort
        {
            get { return reportPort; }
            set { reportPort = value; }
        }
        /// <summary>
        /// Report interval, packed as a 16-bit value, so it is limited to 0–65535.
        /// </summary>
        private ushort cycle;
        public ushort Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }
        public MsgAppSetUdpReport()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x27;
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
            //上报IP
            Util.ConvertIntToBitArray(0x01, 8).CopyTo(send, l);
            l += 8;
            foreach (string ip in reportIp.Split('.'))
            {
                Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                l += 8;
            }
            //UDP端口
            Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
            l += 8;
            Util.ConvertIntToBitArray(reportPort, 16).CopyTo(send, l);
            l += 16;
            //上报间隔
            Util.ConvertIntToBitArray(0x03, 8).CopyTo(send, l);
            l += 8;
            Util.ConvertIntToBitArray(cycle, 16).CopyTo(send, l);
            l += 16;


            // Trims the scratch buffer to the bytes actually written before converting to cData.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;

        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "parameter error.");

            // A one-byte reply sets RtCode. Codes 0 and 1 also set RtMsg, and other reply lengths
            // change nothing.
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
