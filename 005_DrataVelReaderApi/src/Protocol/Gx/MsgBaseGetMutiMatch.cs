/*
 * Builds the request for message id 0x19 in group "0010" and parses its reply. pack sends only the
 * 32-bit Index, while ackUnpack reads back an index and an optional filter. Once a reply has been
 * unpacked, Index holds the returned value and Filter holds any returned filter.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;


#pragma warning disable SA1300
    #pragma warning disable SA1649
    #pragma warning disable SA1407
    #pragma warning disable SA1402
    #pragma warning disable SA1600
    public class MsgBaseGetMutiMatch : Message
    {
        private uint index;
        private ParamEpcFilter filter = null;

        public MsgBaseGetMutiMatch()
        {
            try
            { 
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 0x19;
                this.m = 0;
            }
            catch
            { 
            }
        }

        public override void ackUnpack()
        {
            if ((this.cData != null) && (((uint) this.cData.Length) != 0))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(this.cData);
                // The reply is laid out as a 4-byte index, a 2-byte filter length, then that many
                // filter bytes. Each CalculateVal call consumes the given bit width and moves
                // startIndex forward.
                this.index = (uint) Util.CalculateVal(ref d, ref startIndex, 0x20);
                ushort filterLength = (ushort) Util.CalculateVal(ref d, ref startIndex, 0x10);
                // A zero length leaves Filter as it was, which is null unless it was set earlier.
                // For example, a length of 6 copies bytes 6 to 11 of cData, because startIndex is
                // 48 bits at this point; Array.Copy throws if cData is shorter than that.
                if (filterLength > 0)
                {
                    byte[] dst = new byte[filterLength];
                    Array.Copy(this.cData, startIndex / 8, dst, 0, (int) filterLength);
                    this.filter = new ParamEpcFilter(dst);
                }
                startIndex += 8 * filterLength;
                this.RtCode = 0;
            }
        }

        public override void pack()
        {
            bool[] destinationArray = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;
            // Only the index is written, so the request payload is always 4 bytes.
            Util.ConvertIntToBitArray(this.index, 0x20).CopyTo(destinationArray, index);
            index += 0x20;
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(values);
            this.m = this.cData.Length;
        }

        public ParamEpcFilter Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                this.filter = value;
            }
        }

        public uint Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
    }
}
