/*
 * Builds the request for message id 2 in group "0010" and parses the reply into a byte-to-byte map
 * exposed as DicPower. pack writes a payload only when Flag has been changed from 0xff. ackUnpack
 * reads the reply as back-to-back key and value byte pairs.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class MsgBaseGetPower : Message
    {
        private Dictionary<byte, byte> dicPower;
        /// <summary>
        /// 0xff marks Flag as unset, and in that case pack leaves cData untouched.
        /// </summary>
        private byte flag = 0xff;

        public MsgBaseGetPower()
        {
            try 
            { 
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 2;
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
                // An odd trailing byte is ignored, so a 5-byte reply gives 2 pairs. Entries go
                // into any dictionary already held, and Dictionary.Add throws on a key that is
                // already present.
                int pairCount = this.cData.Length / 2;
                for (int i = 0; i < pairCount; i++)
                {
                    byte key = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                    byte power = (byte) Util.CalculateVal(ref d, ref startIndex, 8);
                    // The map is created when the first pair is read, so a reply under 2 bytes
                    // leaves DicPower null if it was null before.
                    if (this.dicPower == null)
                    {
                        this.dicPower = new Dictionary<byte, byte>();
                    }
                    this.dicPower.Add(key, power);
                }
                this.RtCode = 0;
            }
        }

        public override void pack()
        {
            if (this.flag != 0xff)
            {
                bool[] destinationArray = new bool[Message.BUFFER_SIZE * 8];
                int index = 0;
                // The payload is a tag byte of 1 followed by the flag byte, 2 bytes in all.
                Util.ConvertIntToBitArray((uint) 1, 8).CopyTo(destinationArray, index);
                index += 8;
                Util.ConvertIntToBitArray((uint) this.flag, 8).CopyTo(destinationArray, index);
                index += 8;
                bool[] values = new bool[index];
                Array.Copy(destinationArray, 0, values, 0, index);
                this.cData = Util.ConvertBitArrayToByteArray(values);
                this.m = this.cData.Length;
            }
        }

        public Dictionary<byte, byte> DicPower
        {
            get
            {
                return this.dicPower;
            }
            set
            {
                this.dicPower = value;
            }
        }

        public byte Flag
        {
            get
            {
                return this.flag;
            }
            set
            {
                this.flag = value;
            }
        }
    }
}
