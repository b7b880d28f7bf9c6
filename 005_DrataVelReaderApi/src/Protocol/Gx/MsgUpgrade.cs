/*
 * Three message types in group "0100" each send an index together with a block of bytes:
 * MsgUpgradeApp uses id 0, MsgUpgradeBaseband id 1 and MsgUpgradeApp2 id 2. Each pack writes the
 * 32-bit Index and, when Bdata is set, a 16-bit length followed by the data bytes. Each ackUnpack
 * accepts only a 5-byte reply, made of an echoed index and a status byte where 0 means success.
 * The two App types copy the echoed index into Index and set RtCode 0 whatever the status. The
 * Baseband type instead checks the echo against the index it sent.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;

    /// <summary>
    /// 传输APP
    /// </summary>
    public class MsgUpgradeApp : Message
    {
        /// <summary>
        /// Index sent by pack; ackUnpack overwrites it with the index echoed in the reply.
        /// </summary>
        private uint index;
        private byte[] bdata;
        /// <summary>
        /// True when the status byte of the reply is 0.
        /// </summary>
        private bool result;

        public MsgUpgradeApp()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0100";
                msgType.msgId = 0;
                this.m = 0;
            }
            catch
            {}
        }

        public override void ackUnpack()
        {
            // A reply of any length other than 5 bytes is ignored, leaving Index, Result and
            // RtCode unchanged.
            if ((this.cData != null) && (this.cData.Length == 5))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(this.cData);
                this.index = (uint) Util.CalculateVal(ref d, ref startIndex, 0x20);
                // RtCode becomes 0 even when the status byte is non-zero, so the outcome is only
                // visible through Result.
                this.result = ((uint) Util.CalculateVal(ref d, ref startIndex, 8)) == 0;
                this.RtCode = 0;
            }
        }

        public override void pack()
        {
            bool[] destinationArray = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;
            Util.ConvertIntToBitArray(this.index, 0x20).CopyTo(destinationArray, index);
            index += 0x20;
            // With Bdata null only the 4-byte index is sent; with 256 data bytes the payload is 4
            // + 2 + 256 = 262 bytes. A payload larger than Message.BUFFER_SIZE bytes does not fit
            // the scratch array.
            if (this.bdata != null)
            {
                Util.ConvertIntToBitArray((uint) this.bdata.Length, 0x10).CopyTo(destinationArray, index);
                index += 0x10;
                Util.ConvertByteArrayToBitArray(this.bdata).CopyTo(destinationArray, index);
                index += 8 * this.bdata.Length;
            }
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(values);
            this.m = this.cData.Length;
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

        public byte[] Bdata
        {
            get
            {
                return this.bdata;
            }
            set
            {
                this.bdata = value;
            }
        }

        public bool Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
    }

    /// <summary>
    /// 传输APP2
    /// </summary>
    public class MsgUpgradeApp2 : Message
    {
        /// <summary>
        /// Index sent by pack and overwritten by the echoed index in ackUnpack, as in
        /// MsgUpgradeApp.
        /// </summary>
        private uint index;
        private byte[] bdata;
        private bool result;

        public MsgUpgradeApp2()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0100";
                msgType.msgId = 2;
                this.m = 0;
            }
            catch
            { 
            }

        }

        public override void ackUnpack()
        {
            // Uses the same 5-byte reply layout as MsgUpgradeApp, a 4-byte echoed index then a
            // status byte; replies of other lengths are ignored.
            if ((this.cData != null) && (this.cData.Length == 5))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(this.cData);
                this.index = (uint) Util.CalculateVal(ref d, ref startIndex, 0x20);
                this.result = ((uint) Util.CalculateVal(ref d, ref startIndex, 8)) == 0;
                this.RtCode = 0;
            }
        }

        public override void pack()
        {
            bool[] destinationArray = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;
            Util.ConvertIntToBitArray(this.index, 0x20).CopyTo(destinationArray, index);
            index += 0x20;
            // Same layout as MsgUpgradeApp.pack: the index, then the length and the bytes only
            // when Bdata is set.
            if (this.bdata != null)
            {
                Util.ConvertIntToBitArray((uint) this.bdata.Length, 0x10).CopyTo(destinationArray, index);
                index += 0x10;
                Util.ConvertByteArrayToBitArray(this.bdata).CopyTo(destinationArray, index);
                index += 8 * this.bdata.Length;
            }
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(values);
            this.m = this.cData.Length;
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

        public byte[] Bdata
        {
            get
            {
                return this.bdata;
            }
            set
            {
                this.bdata = value;
            }
        }

        public bool Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
    }

    /// <summary>
    /// 传输BaseBand
    /// </summary>
    public class MsgUpgradeBaseband : Message
    {
        /// <summary>
        /// Index written by pack and compared with the echo in the reply; ackUnpack never changes
        /// it.
        /// </summary>
        private uint index;
        private byte[] bdata;
        /// <summary>
        /// Set from the status byte of the reply; true means that byte was 0.
        /// </summary>
        private bool result;

        public MsgUpgradeBaseband()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0100";
                msgType.msgId = 1;
                this.m = 0;
            }
            catch 
            { 
            }
        }
        public override void ackUnpack()
        {
            // Replies of any other length leave Result and RtCode unchanged.
            if ((this.cData != null) && (this.cData.Length == 5))
            {
                int startIndex = 0;
                BitArray d = Util.ConvertByteArrayToBitArray(this.cData);
                // The echo is kept in a local so that Index still holds the value that was sent.
                uint echoedIndex = (uint)Util.CalculateVal(ref d, ref startIndex, 0x20);
                this.result = ((uint)Util.CalculateVal(ref d, ref startIndex, 8)) == 0;
                // A mismatched echo gives RtCode 0xff whatever the status. A matching echo gives 0
                // for a zero status byte and 1 otherwise; for example, sent 7, echoed 7, status 3
                // gives Result false and RtCode 1.
                if (echoedIndex != this.index)
                {
                    this.RtCode = 0xff;
                }
                else
                {
                    this.RtCode = (byte)(!this.result ? 1 : 0);
                }
            }
        }

        public override void pack()
        {
            bool[] destinationArray = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;
            Util.ConvertIntToBitArray(this.index, 0x20).CopyTo(destinationArray, index);
            index += 0x20;
            // The layout matches the other two upgrade messages.
            if (this.bdata != null)
            {
                Util.ConvertIntToBitArray((uint) this.bdata.Length, 0x10).CopyTo(destinationArray, index);
                index += 0x10;
                Util.ConvertByteArrayToBitArray(this.bdata).CopyTo(destinationArray, index);
                index += 8 * this.bdata.Length;
            }
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(values);
            this.m = this.cData.Length;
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

        public byte[] Bdata
        {
            get
            {
                return this.bdata;
            }
            set
            {
                this.bdata = value;
            }
        }

        public bool Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
    }
}
