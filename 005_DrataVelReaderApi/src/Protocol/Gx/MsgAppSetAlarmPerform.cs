using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetAlarmPerform : Message
    {
        private byte gpoIndex = 0;

        public byte GpoIndex
        {
            get { return gpoIndex; }
            set { gpoIndex = value; }
        }
        private ushort keepTime = 0;

        public ushort KeepTime
        {
            get { return keepTime; }
            set { keepTime = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgAppSetAlarmPerform()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = (byte)0x23;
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

            Util.ConvertIntToBitArray(this.gpoIndex, 8).CopyTo(bufferBit, position);
            position = position + 8;
            Util.ConvertIntToBitArray(this.keepTime, 16).CopyTo(bufferBit, position);
            position = position + 16;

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
                {0x01, "Failure." },
            };
#endif
            if (cData != null && cData.Length == 1)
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
            }
        }
    }
}
