/*
 * Builds the request with message ID 44 in group 0001. pack always writes AutoIp. Only when AutoIp
 * is exactly 1 does it append five tagged fields, each an 8-bit tag followed by its value. Tag 1
 * is IP, tag 3 is Gateway, tag 4 is Dns1 and tag 5 is Dns2, each as a 16-bit length and ASCII
 * bytes; tag 2 is Mask as 32 bits. ackUnpack reads a one-byte status reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetEthernetIPv6 : Message
    {
        byte autoIp;
        public byte AutoIp
        {
            get { return autoIp; }
            set { autoIp = value; }
        }
        /// <summary>
        /// The string defaults keep pack from reading Length on null when only AutoIp is changed.
        /// Assigning null to any of these would make pack throw once AutoIp is 1.
        /// </summary>
        string iP = "0.0.0.0";
        public string IP
        {
            get { return iP; }
            set { iP = value; }
        }
        uint mask;
        public uint Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        string gateway = "0.0.0.0";
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        string dns1 = "0.0.0.0";
        public string Dns1
        {
            get { return dns1; }
            set { dns1 = value; }
        }
        string dns2 = "0.0.0.0";
        public string Dns2
        {
            get { return dns2; }
            set { dns2 = value; }
        }

        public MsgAppSetEthernetIPv6()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 44;
                this.m = 0;//control message
            }
            catch (Exception ex)
            {
                return;
            }
        }
        public override void pack()
        {
            bool[] bitTemp = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            // Any AutoIp value other than 1 produces a one-byte payload with no address fields.
            Util.ConvertIntToBitArray(autoIp, 8).CopyTo(bitTemp, offset); offset += 8;
            if (1 == autoIp)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray((uint)iP.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                byte[] btemp = Encoding.ASCII.GetBytes(iP);
                Util.ConvertByteArrayToBitArray(btemp).CopyTo(bitTemp, offset); offset += btemp.Length * 8;
                Util.ConvertIntToBitArray(2, 8).CopyTo(bitTemp, offset); offset += 8;
                // Mask is sent as a raw 32-bit number, not as text, so it has no length prefix.
                Util.ConvertIntToBitArray(mask, 4 * 8).CopyTo(bitTemp, offset); offset += 4 * 8;
                Util.ConvertIntToBitArray(3, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray((uint)gateway.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                // offset uses the string's character count, which is correct because ASCII
                // encoding yields exactly one byte per character.
                Util.ConvertByteArrayToBitArray(Encoding.ASCII.GetBytes(gateway)).CopyTo(bitTemp, offset); offset += gateway.Length * 8;
                Util.ConvertIntToBitArray(4, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray((uint)dns1.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                Util.ConvertByteArrayToBitArray(Encoding.ASCII.GetBytes(dns1)).CopyTo(bitTemp, offset); offset += dns1.Length * 8;
                Util.ConvertIntToBitArray(5, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray((uint)dns2.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                Util.ConvertByteArrayToBitArray(Encoding.ASCII.GetBytes(dns2)).CopyTo(bitTemp, offset); offset += dns2.Length * 8;
            }
            // With AutoIp 1 and all defaults, the payload is 8 + 4×80 (four strings) + 40 (mask) =
            // 368 bits, which is 46 bytes.
            bool[] bitData = new bool[offset];
            Array.Copy(bitTemp, 0, bitData, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(bitData);
            this.m = this.cData.Length;
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgDic = new Dictionary<byte, string>()
            {
                {(byte)0, "Success."},
                {(byte)1, "Parameter error."}
            };
            // Only an exactly one-byte reply is read; a code outside 0 and 1 updates RtCode but
            // not RtMsg.
            if ((cData != null) && (cData.Length == 1))
            {
                this.RtCode = cData[0];
                if (rtMsgDic.ContainsKey(this.RtCode))
                {
                    this.RtMsg = rtMsgDic[this.RtCode];
                }
            }
        }
    }
}
