/*
 * Builds the payload that sets the TCP working mode and reads the one-byte reply. pack writes
 * TcpMode first, then tagged parameters, each a one-byte tag followed by its value. Mode 0 sends
 * the local port (tag 1), the client IPv4 address (tag 2) and the client port (tag 3). Mode 1
 * sends tags 2 and 3 only. Mode 2 sends the IPv6 local port (tag 4). Mode 3 sends the IPv6 client
 * address (tag 5) and port (tag 6). Any other mode value sends the mode byte alone.
 */
using System;
using System.Collections.Generic;
using System.Net;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置TCP工作模式
    /// </summary>
    public class MsgAppSetTcpMode : Message
    {
        // 参数
        private byte tcpMode;
        public byte TcpMode
        {
            get { return tcpMode; }
            set { tcpMode = value; }
        }
        /// <summary>
        /// Each port defaults to 8160 when the caller leaves it unset, and is packed as a 16-bit
        /// value.
        /// </summary>
        private ushort serverPort = 8160;
        public ushort ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }
        /// <summary>
        /// Dotted-decimal IPv4 text. It must be set in modes 0 and 1, where it is split on dots and
        /// each part is parsed as a byte.
        /// </summary>
        private string clientIp;
        public string ClientIp
        {
            get { return clientIp; }
            set { clientIp = value; }
        }
        private ushort clientPort = 8160;
        public ushort ClientPort
        {
            get { return clientPort; }
            set { clientPort = value; }
        }
        private ushort serverPortV6 = 8160;
        public ushort ServerPortV6
        {
            get { return serverPortV6; }
            set { serverPortV6 = value; }
        }
        /// <summary>
        /// Must be set in mode 3. It is parsed by IPAddress.Parse, and the resulting address bytes
        /// are sent in order.
        /// </summary>
        private string clientIpV6;
        public string ClientIpV6
        {
            get { return clientIpV6; }
            set { clientIpV6 = value; }
        }
        private ushort clientPortV6 = 8160;
        public ushort ClientPortV6
        {
            get { return clientPortV6; }
            set { clientPortV6 = value; }
        }

        public MsgAppSetTcpMode()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x07;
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

            Util.ConvertIntToBitArray(tcpMode, 8).CopyTo(send, l);
            l += 8;

            // Mode 0 example: 1 mode byte + (1 tag + 2 port) + (1 tag + 4 address) + (1 tag + 2
            // port) = 12 bytes.
            if (tcpMode == 0x00)
            {
                //服务端
                //参数1：本模块TCP端口
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(send, l);
                l += 8;
                Util.ConvertIntToBitArray(serverPort, 16).CopyTo(send, l);
                l += 16;
                //参数2:客户端IP
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in clientIp.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //参数3:客户端端口
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(send, l);
                l += 8;
                Util.ConvertIntToBitArray(clientPort, 16).CopyTo(send, l);
                l += 16;
            }
            else if (0x01 == tcpMode)
            {
                //客户端
                //参数1：客户端IP
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
                l += 8;
                foreach (string ip in clientIp.Split('.'))
                {
                    Util.ConvertIntToBitArray(byte.Parse(ip), 8).CopyTo(send, l);
                    l += 8;
                }
                //参数2:客户端端口
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(send, l);
                l += 8;
                Util.ConvertIntToBitArray(clientPort, 16).CopyTo(send, l);
                l += 16;
            }
            else if (0x02 == tcpMode)
            {
                //服务端（IPV6）
                //参数1：本模块TCP端口
                Util.ConvertIntToBitArray(0x04, 8).CopyTo(send, l);
                l += 8;
                Util.ConvertIntToBitArray(serverPortV6, 16).CopyTo(send, l);
                l += 16;
            }
            else if (0x03 == tcpMode)
            {
                //客户端(IPV6）
                //参数1：客户端IP
                Util.ConvertIntToBitArray(0x05, 8).CopyTo(send, l);
                l += 8;
                // GetAddressBytes gives 16 bytes for an IPv6 address, so mode 3 packs to 1 + 17 +
                // 3 = 21 bytes. An IPv4 string here would give 4 bytes instead.
                foreach (byte b in IPAddress.Parse(clientIpV6).GetAddressBytes())
                {
                    Util.ConvertIntToBitArray(b, 8).CopyTo(send, l);
                    l += 8;
                }
                //参数2:客户端端口
                Util.ConvertIntToBitArray(0x06, 8).CopyTo(send, l);
                l += 8;
                Util.ConvertIntToBitArray(clientPortV6, 16).CopyTo(send, l);
                l += 16;
            }

            // Trims to the l bits written, so cData and m reflect only the fields of the chosen
            // mode.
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

            // Only a one-byte reply is read. Codes 0 and 1 also set RtMsg, while other codes set
            // RtCode alone.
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
