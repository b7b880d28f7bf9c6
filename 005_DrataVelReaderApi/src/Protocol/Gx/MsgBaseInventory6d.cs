using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Start automatic inventory
    /// </summary>
    [Serializable]
    public class MsgBaseInventory6d : Message
    {
        private uint antennaEnable;
        /// <summary>
        /// 0x01 antenna 1 enable; 0x02 antenna 2 enable; 0x04 antenna 3 enable; ... are antenna,
        /// The inventory can be initiated by one or more antenna combinations
        /// </summary>
        public uint AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }
        private byte inventoryMode;
        /// <summary>
        /// Inventory mode, 1: continuous mode, 0: answer mode
        /// </summary>
        public byte InventoryMode
        {
            get { return inventoryMode; }
            set { inventoryMode = value; }
        }
        private uint timeout;

        /// <summary>
        /// Timeout: 0: default infinite cycle
        /// </summary>
        public uint Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgBaseInventory6d()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (byte)0x75;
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

            Util.ConvertIntToBitArray(this.antennaEnable, 32).CopyTo(bufferBit, position);
            position = position + 32;
            Util.ConvertIntToBitArray(this.inventoryMode, 8).CopyTo(bufferBit, position);
            position = position + 8;
            if (timeout != 0)
            {
                Util.ConvertIntToBitArray(0x17, 8).CopyTo(bufferBit, position);
                position = position + 8;

                Util.ConvertIntToBitArray(this.timeout, 32).CopyTo(bufferBit, position);
                position = position + 32;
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
                {0x01, "Port parameter error." },
                {0x02, "Filter parameter error." },
                {0x03, "Tid parameter reader error." },
                {0x04, "Userdata parameter error." },
                {0x05, "Reserved parameter error." },
                {0x06, "Other error." },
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
