using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Set Multi Tags Match
    /// </summary>
    public class MsgBaseSetMutiMatch : Message
    {
        private uint index;
        /// <summary>
        /// Match index from 1 to the max
        /// </summary>
        public uint Index
        {
            get { return index; }
            set { index = value; }
        }
        private ParamEpcFilter filter;
        /// <summary>
        /// Parameter EPC filter
        /// </summary>
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgBaseSetMutiMatch()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (byte)0x18;
                m = 0;

            }
            catch
            {
            }
        }
        /// <summary>
        /// This is pack.
        /// </summary>
        public override void pack()
        {
            bool[] bufferBit = new bool[Message.BUFFER_SIZE * 8];
            int position = 0;

            Util.ConvertIntToBitArray(index, 32).CopyTo(bufferBit, position);
            position = position + 32;

            if (filter != null)
            {
                byte[] buffer = filter.toBytes();

                Util.ConvertIntToBitArray((uint)buffer.Length, 16).CopyTo(bufferBit, position);
                position = position + 16;

                Util.ConvertByteArrayToBitArray(buffer).CopyTo(bufferBit, position);
                position = position + buffer.Length * 8;
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(bufferBit, position);
                position = position + 16;
            }

            bool[] retBit = new bool[position];
            System.Array.Copy(bufferBit, 0, retBit, 0, position);
            cData = Util.ConvertBitArrayToByteArray(retBit);

            m = cData.Length;
        }

        /// <summary>
        /// This is ackUnpack.
        /// </summary>
        public override void ackUnpack()
        {
#if WindowsCE
#else
            Dictionary<byte, string> code = new Dictionary<byte, string>()
            {
                {0x00, "Success." },
                {0x01, "Other error." },
            };
#endif
            if (cData != null && cData.Length != 0)
            {
                int position = 0;
                BitArray bitArrayData = Util.ConvertByteArrayToBitArray(cData);
                index = (uint)Util.CalculateVal(ref bitArrayData, ref position, 32);
                RtCode = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
#if WindowsCE
                RtMsg = "Other error.";
                if (RtCode == 0x00)
                {
                    RtMsg = "Success.";
                }
#else
                if (code.ContainsKey(RtCode))
                {
                    RtMsg = code[RtCode];
                }
#endif
            }

        }

    }
}
