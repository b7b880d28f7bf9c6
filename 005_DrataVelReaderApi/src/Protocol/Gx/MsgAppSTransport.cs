/*
 * Builds the payload for a pass-through send request and reads its one-byte reply. pack writes an
 * index byte, then a 16-bit length, then the raw bytes of TransportData, so a 4-byte payload packs
 * to 1 + 2 + 4 = 7 bytes. A null or empty payload still sends the length field, as 0, giving 3
 * bytes. ackUnpack maps reply codes 0 and 1 to a message.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 透传发送
    /// </summary>
    public class MsgAppSTransport : Message
    {
        // 参数
        private byte index;
        public byte Index
        {
            get { return index; }
            set { index = value; }
        }
        private byte[] transportData;
        public byte[] TransportData
        {
            get { return transportData; }
            set { transportData = value; }
        }

        /// <summary>
        /// Sets the header's message type and id. m holds the payload length: it stays 0 until pack
        /// sets it to the packed byte count.
        /// </summary>
        public MsgAppSTransport()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x63;
                m = 0;

            }
            catch
            {
            }
        }
        public override void pack()
        {
            // Scratch bit buffer sized from Message.BUFFER_SIZE. Everything packed must fit in
            // that many bytes, or CopyTo throws.
            bool[] send = new bool[Message.BUFFER_SIZE * 8];
            int l = 0;

            Util.ConvertIntToBitArray(index, 8).CopyTo(send, l);
            l += 8;

            if (transportData != null && transportData.Length > 0)
            {
                Util.ConvertIntToBitArray((uint)transportData.Length, 16).CopyTo(send, l);
                l += 16;
                Util.ConvertByteArrayToBitArray(transportData).CopyTo(send, l);
                l += 8 * transportData.Length;
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(send, l);
                l += 16;
            }
          
            // Trims the buffer to the l bits actually written. Every field is a whole number of
            // bytes, so cData gets exactly l / 8 bytes.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;
            
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "Failure.");
            
            // Only a one-byte reply is read, and other lengths leave RtCode and RtMsg as they
            // were. A code outside the table sets RtCode but not RtMsg.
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
