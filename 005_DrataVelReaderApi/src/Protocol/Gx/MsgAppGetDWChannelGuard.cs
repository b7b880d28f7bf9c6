/*
 * Requests a channel guard configuration, sending no payload, and unpacks the reply in a fixed
 * field order. The order is OnOff, Cycle and Timeout, a length-prefixed LsUrl, the two GPI
 * indexes, InOutTimeout, then a length-prefixed ChannelNo. Every field is read in sequence from
 * one running bit position, so the order must match the reply exactly. Any non-empty reply sets
 * RtCode to 0x00.
 */
using System;
using System.Collections;
using System.Text;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetDWChannelGuard : Message
    {
        private byte onOff;
        private ushort cycle;
        private ushort timeout;
        private string lsUrl;
        private byte inGpiIndex;
        private byte outGpiIndex;
        private ushort inOutTimeout;
        private string channelNo;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public ushort Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }

        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }

        public byte InGpiIndex
        {
            get { return inGpiIndex; }
            set { inGpiIndex = value; }
        }

        public byte OutGpiIndex
        {
            get { return outGpiIndex; }
            set { outGpiIndex = value; }
        }

        public ushort InOutTimeout
        {
            get { return inOutTimeout; }
            set { inOutTimeout = value; }
        }
        public string ChannelNo
        {
            get { return channelNo; }
            set { channelNo = value; }
        }

        public MsgAppGetDWChannelGuard()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 70;
                m = 0;
            }
            catch
            {

            }
        }
        public override void pack()
        {



        }
        /// <summary>
        /// Fixed layout: 1 + 2 + 2 bytes, then 2 + n bytes for LsUrl, then 1 + 1 + 2 bytes, then 2
        /// + m bytes for ChannelNo. With n = 3 and m = 2, LsUrl comes from bytes 7 to 9, ChannelNo
        /// from bytes 16 to 17, and the reply is 18 bytes.
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                int currentPos = 0;
                BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                onOff = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                cycle = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                timeout = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                // The 16-bit length of the LsUrl text. The buffer is allocated even for 0, but a
                // zero length copies nothing and leaves LsUrl at its previous value.
                ushort len = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                byte[] buf = new byte[len];
                if (len > 0)
                {
                    Array.Copy(cData, currentPos / 8, buf, 0, len);
                    lsUrl = Encoding.ASCII.GetString(buf);
                    // The text bytes are copied directly from cData, so currentPos must be moved
                    // past them here before the GPI fields are read.
                    currentPos = currentPos + (len * 8);
                }
                inGpiIndex = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                outGpiIndex = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                inOutTimeout = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                // ChannelNo follows the same rule: its length is read first, and a zero length
                // leaves ChannelNo unchanged.
                ushort len2 = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                byte[] buf2 = new byte[len2];
                if (len2 > 0)
                {
                    Array.Copy(cData, currentPos / 8, buf2, 0, len2);
                    channelNo = Encoding.ASCII.GetString(buf2);
                    currentPos = currentPos + (len2 * 8);
                }
                RtCode = 0x00;
            }
        }


    }
}
