using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// ZC713UdpOnOff configuration
    /// </summary>
    public class MsgAppZC713UdpOnOff : Message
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
        private byte onOff = 0xff;
        /// <summary>
        /// On and off, 0: on, 1: off
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private ushort receiverPort = 0xffff;
        /// <summary>
        /// Receiver port
        /// </summary>
        public ushort ReceiverPort
        {
            get { return receiverPort; }
            set { receiverPort = value; }
        }
        private ushort sendPort = 0xffff;
        /// <summary>
        /// Send destination port
        /// </summary>
        public ushort SendPort
        {
            get { return sendPort; }
            set { sendPort = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgAppZC713UdpOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = (byte)0x70;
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
                if (0xff != this.OnOff)
                {
                    Util.ConvertIntToBitArray(1, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(OnOff, 8).CopyTo(bufferBit, position);
                    position = position + 8;

                }

                if (0xffff != this.ReceiverPort)
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(ReceiverPort, 16).CopyTo(bufferBit, position);
                    position = position + 16;

                }

                if (0xffff != this.SendPort)
                {
                    Util.ConvertIntToBitArray(3, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(SendPort, 16).CopyTo(bufferBit, position);
                    position = position + 16;

                }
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
                    while ((position / 8) < cData.Length)
                    {
                        byte option = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
                        switch (option)
                        {
                            case 0x01:
                                {
                                    OnOff = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
                                }
                                break;
                            case 0x02:
                                {
                                    ReceiverPort = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                }
                                break;
                            case 0x03:
                                {
                                    SendPort = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }


            }
        }

    }
}
