using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Network 4G configuration
    /// </summary>
    public class MsgAppNet4G : Message
    {
        private byte rwType = 0;
        /// <summary>
        /// Parameter read and write type
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        private byte onOff = 0;
        /// <summary>
        /// On and off; 0: on; 1: off.
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgAppNet4G()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = (byte)0x4e;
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

            Util.ConvertIntToBitArray(this.RwType, 8).CopyTo(bufferBit, position);
            position = position + 8;

            if (0x01 == this.RwType)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bufferBit, position);
                position += 8;
                Util.ConvertIntToBitArray(this.OnOff, 8).CopyTo(bufferBit, position);
                position = position + 8;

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
            if (cData != null && cData.Length > 0)
            {
                RtCode = cData[0];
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

                if (cData.Length >= 3)
                {
                    BitArray bitArrayData = Util.ConvertByteArrayToBitArray(cData);
                    int position = 8;

                    Util.CalculateVal(ref bitArrayData, ref position, 8);
                    this.onOff = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);

                }
            }

        }

    }
}
