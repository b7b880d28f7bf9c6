/*
 * Sends one numbered packet of white-list data and reads a reply that returns a packet number with
 * a result code. pack writes PacketNumber as 32 bits, the content length as 16 bits, then the
 * content bytes, so 10 content bytes give 4 + 2 + 10 = 16 bytes. ackUnpack accepts only a 5-byte
 * reply and overwrites PacketNumber with the number the reader returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置白名单
    /// </summary>
    public class MsgAppSetWhiteList : Message
    {
        // 参数
        private uint packetNumber;
        public uint PacketNumber
        {
            get { return packetNumber; }
            set { packetNumber = value; }
        }
        private byte[] packetContent;
        public byte[] PacketContent
        {
            get { return packetContent; }
            set { packetContent = value; }
        }
     
        public MsgAppSetWhiteList()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x21;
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

            Util.ConvertIntToBitArray(packetNumber, 32).CopyTo(send, l);
            l += 32;

            // Length is taken as 0 when PacketContent is null, so the length field and the advance
            // of l agree when there is no content.
            int len = 0;
            if (packetContent != null)
            {
                len = packetContent.Length;
            }

            // The 16-bit length field caps the content at 65535 bytes, and the whole payload must
            // also fit in Message.BUFFER_SIZE.
            Util.ConvertIntToBitArray((uint)len, 16).CopyTo(send, l);
            l += 16;

            Util.ConvertByteArrayToBitArray(packetContent).CopyTo(send, l);
            l += len * 8;


            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;
            
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "error.");
            
            // Reply layout is 4 bytes of packet number then 1 byte of code, read in order through
            // the shared bit index. Any other length leaves PacketNumber and RtCode untouched.
            if (cData != null && cData.Length == 5)
            {
                int index = 0;
                BitArray bits = Util.ConvertByteArrayToBitArray(cData);
                packetNumber = (uint)Util.CalculateVal(ref bits, ref index, 32);
                RtCode = (byte)Util.CalculateVal(ref bits, ref index, 8);
            }
        }
    }
}
