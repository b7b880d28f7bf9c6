/*
 * Packs a request from a 32-bit antenna enable value, a password given as a hex string and an
 * optional filter block, and decodes the one-byte result. pack writes these fields in that fixed
 * order into cData, sizing the password and filter by their byte counts, and sets ag to the total.
 * ackUnpack maps the reply byte to RtCode and to one of eleven texts in RtMsg, several of which
 * report kill failures such as a zero kill password or a tag that was not found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class MsgBaseDestoryGJb : Message
    {
        private uint antennaEnable;
        private string hexPassword;
        private ParamEpcFilter filter;

        public uint AntennaEnable { get => antennaEnable; set => antennaEnable = value; }
        public string HexPassword { get => hexPassword; set => hexPassword = value; }
        public ParamEpcFilter Filter { get => filter; set => filter = value; }

        /// <summary>
        /// Sets the header to mt_8_11 "0010" and msgId 0x63.
        /// </summary>
        public MsgBaseDestoryGJb()
        {
            msgType = new MsgType();
            msgType.mt_8_11 = "0010";
            msgType.msgId = 0x63;
            ag = 0;
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];
            int bitPos = 0;

            // antennaEnable always takes the first 32 bits of the payload.
            BitArray sD = Util.ConvertIntToBitArray(antennaEnable, 32);
            sD.CopyTo(bitBuffer, bitPos);
            bitPos += 32;

            // The password has no fixed width. However many bytes the hex string decodes to are
            // written, and bitPos advances by that count, for example eight hex digits give four
            // bytes, 32 bits.
            byte[] pwd = Util.ConvertHexStringToByteArray(hexPassword);
            sD = Util.ConvertByteArrayToBitArray(pwd);
            sD.CopyTo(bitBuffer, bitPos);
            bitPos += pwd.Length * 8;

            // With a filter, a flag byte of 1 and a 16-bit byte count come before the filter
            // bytes. Without one, nothing follows the password, not even a 0 flag.
            if (filter != null)
            {
                sD = Util.ConvertIntToBitArray(1, 8);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 8;

                pwd = filter.toBytes();
                sD = Util.ConvertIntToBitArray((uint)pwd.Length, 16);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += 16;

                sD = Util.ConvertByteArrayToBitArray(pwd);
                sD.CopyTo(bitBuffer, bitPos);
                bitPos += pwd.Length * 8;
            }
            

            // Example: a 4-byte password with a 10-byte filter gives 32+32+8+16+80 = 168 bits, 21
            // bytes. The total must fit in BUFFER_SIZE bytes, or CopyTo throws.
            bool[] valByte = new bool[bitPos];
            Array.Copy(bitBuffer, 0, valByte, 0, bitPos);
            cData = Util.ConvertBitArrayToByteArray(valByte);
            ag = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map;

            var o1 = new Dictionary<byte, string>();
            o1.Add(0x00, "Success!");
            o1.Add(0x01, "Failure! Reason: CRC error!");
            o1.Add(0x02, "Failure! Reason: Power down!");
            o1.Add(0x03, "Failure! Reason: Not find tag!");
            o1.Add(0x04, "Failure! Reason: Kill password is zero!");
            o1.Add(0x05, "Failure! Reason: Kill error!");
            o1.Add(0x06, "Failure! Reason: RF Module return an error!");
            o1.Add(0x07, "Failure! Reason: Tag does not support block!");
            o1.Add(0x08, "Failure!");
            o1.Add(0x09, "Failure! Reason: Output power too low!");
            o1.Add(0x0A, "Failure! Reason: Get more than one epc!");
            map = o1;
            // Only a reply of exactly one byte is decoded. Codes above 0x0A set RtCode but leave
            // RtMsg as it was.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
            }
        }
    }
}
