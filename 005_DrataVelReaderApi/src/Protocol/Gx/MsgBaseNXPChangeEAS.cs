/*
 * Builds the request for message id 0x15 in group "0010" and maps the one-byte status reply to a
 * text message. pack writes the antenna mask and the EAS byte, then appends an optional filter and
 * an optional password. Each optional part starts with its own tag byte.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
    using DrataVel.Reader.Api.Utils;
    using System;
    using System.Collections.Generic;

    public class MsgBaseNXPChangeEAS : Message
    {
        private uint antennaEnable;
        private string hexPassword;
        private ParamEpcFilter filter = null;
        private byte changeEas;

        public MsgBaseNXPChangeEAS()
        {
            try 
            { 
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 0x15;
                this.m = 0;
            } 
            catch 
            { 
            }
        }

        public override void ackUnpack()
        {
            // The status table is rebuilt on every call, and only codes 0 to 11 have text.
            Dictionary<byte, string> dictionary = new Dictionary<byte, string>();
            dictionary.Add(0, "Success.");
            dictionary.Add(1, "Port parameter error.");
            dictionary.Add(2, "Filter parameter error.");
            dictionary.Add(3, "Write parameter error.");
            dictionary.Add(4, "CRC check error.");
            dictionary.Add(5, "Underpower error.");
            dictionary.Add(6, "Data area overflow.");
            dictionary.Add(7, "Data area is locked.");
            dictionary.Add(8, "Access password error.");
            dictionary.Add(9, "Other error.");
            dictionary.Add(10, "Label is missing.");
            dictionary.Add(11, "Command error.");
            // Only a reply of exactly one byte is read; any other length leaves RtCode and RtMsg
            // as they were. A code outside the table, such as 12, sets RtCode but keeps the
            // previous RtMsg.
            if ((this.cData != null) && (this.cData.Length == 1))
            {
                this.RtCode = this.cData[0];
                if (dictionary.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dictionary[this.RtCode];
                }
            }
        }

        public override void pack()
        {
            bool[] destinationArray = new bool[8 * Message.BUFFER_SIZE];
            int index = 0;
            // The fixed head is a 4-byte antenna mask followed by a 1-byte EAS value, so a request
            // with no filter and no password is 5 bytes.
            Util.ConvertIntToBitArray(this.antennaEnable, 0x20).CopyTo(destinationArray, index);
            index += 0x20;
            Util.ConvertIntToBitArray((uint) this.changeEas, 8).CopyTo(destinationArray, index);
            index += 8;
            // The filter block is tag 1, a 2-byte length, then the filter bytes; a 6-byte filter
            // adds 9 bytes.
            if (this.filter != null)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(destinationArray, index);
                index += 8;
                byte[] array = this.filter.toBytes();
                Util.ConvertIntToBitArray((uint) array.Length, 0x10).CopyTo(destinationArray, index);
                index += 0x10;
                Util.ConvertByteArrayToBitArray(array).CopyTo(destinationArray, index);
                index += 8 * array.Length;
            }
            // The password block is tag 2 followed by the decoded hex bytes, with no length field,
            // so its size depends only on the string; a 4-byte password adds 5 bytes. It is
            // written after the filter block, so when both are present the order is head, filter
            // block, password block.
            if (!string.IsNullOrEmpty(this.hexPassword))
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(destinationArray, index);
                index += 8;
                byte[] buffer2 = Util.ConvertHexStringToByteArray(this.hexPassword);
                Util.ConvertByteArrayToBitArray(buffer2).CopyTo(destinationArray, index);
                index += 8 * buffer2.Length;
            }
            // The scratch array is trimmed to the bits actually written before it is converted to
            // bytes.
            bool[] values = new bool[index];
            Array.Copy(destinationArray, 0, values, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(values);
            this.m = this.cData.Length;
        }

        public uint AntennaEnable
        {
            get
            {
                return this.antennaEnable;
            }
            set
            {
                this.antennaEnable = value;
            }
        }

        public string HexPassword
        {
            get
            {
                return this.hexPassword;
            }
            set
            {
                this.hexPassword = value;
            }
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

        public byte ChangeEas
        {
            get
            {
                return this.changeEas;
            }
            set
            {
                this.changeEas = value;
            }
        }
    }
}
