using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// ISO18000-6 inventory write or read tag operation
    /// </summary>
    [Serializable]
    public class MsgBaseInventoryAndAccess : Message
    {
        public MsgBaseInventoryAndAccess()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (byte)0xa3;
                m = 0;

            }
            catch
            {
            }
        }

        private uint antennaEnable;
        /// <summary>
        /// Same as inventory ISO18000-6B, can be initiated by one or more antenna combinations
        /// </summary>
        public uint AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }
        private byte inventoryMode;
        /// <summary>
        /// Same inventory, cycle or answer
        /// </summary>
        public byte InventoryMode
        {
            get { return inventoryMode; }
            set { inventoryMode = value; }
        }

        private ParamEpcFilter filter;
        /// <summary>
        /// 0x01: Select parameter
        /// EPC filter
        /// </summary>
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        private string hexPassword;
        /// <summary>
        /// 0x02: Password (optional)
        /// Password, 0x00000000 represents no access password
        /// </summary>
        public string HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }

        private List<ParamEpcAccess> accessList;
        /// <summary>
        /// 0x03 (0x04 0x05...): Access (optional)
        /// EPC read access
        /// </summary>
        public List<ParamEpcAccess> AccessList
        {
            get { return accessList; }
            set { accessList = value; }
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

            if (filter != null)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bufferBit, position);
                position = position + 8;

                byte[] buffer = filter.toBytes();

                Util.ConvertIntToBitArray((uint)buffer.Length, 16).CopyTo(bufferBit, position);
                position = position + 16;

                Util.ConvertByteArrayToBitArray(buffer).CopyTo(bufferBit, position);
                position = position + buffer.Length * 8;
            }

            if (!string.IsNullOrEmpty(hexPassword))
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(bufferBit, position);
                position = position + 8;

                byte[] buffer = Util.ConvertHexStringToByteArray(hexPassword);

                Util.ConvertByteArrayToBitArray(buffer).CopyTo(bufferBit, position);
                position = position + buffer.Length * 8;
            }

            if (accessList != null && accessList.Count > 0)
            {
                byte k = 0x03;
                foreach (ParamEpcAccess param in accessList)
                {
                    Util.ConvertIntToBitArray(k, 8).CopyTo(bufferBit, position);
                    position = position + 8;

                    byte[] buffer = param.toBytes();

                    Util.ConvertIntToBitArray((uint)buffer.Length, 16).CopyTo(bufferBit, position);
                    position = position + 16;

                    Util.ConvertByteArrayToBitArray(buffer).CopyTo(bufferBit, position);
                    position = position + buffer.Length * 8;

                    k++;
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
