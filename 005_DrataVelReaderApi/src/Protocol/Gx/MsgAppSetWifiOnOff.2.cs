/*
 * Builds a request that carries one on/off byte and reads back a one-byte status. pack writes
 * OnOff into cData and sets ag to its length, and ackUnpack later maps the first reply byte to
 * RtCode and RtMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetWifiOnOff : Message
    {
        private byte onOff;

        /// <summary>
        /// On/off byte
        /// </summary>
        public byte OnOff { get => onOff; set => onOff = value; }

        /// <summary>
        /// Sets the header to mt_8_11 3 and msgId 55; ag stays 0 until pack runs.
        /// </summary>
        public MsgAppSetWifiOnOff()
        {
            msgType = new MsgType();
            msgType.mt_8_11 = 3;
            msgType.msgId = 55;
            ag = 0;
        }

        public override void pack()
        {
            bool[] bitBuffer = new bool[Message.BUFFER_SIZE * 8];
            int bitPos = 0;

            BitArray sD = Util.ConvertIntToBitArray(onOff, 8);
            sD.CopyTo(bitBuffer, bitPos);
            bitPos += 8;

            // The payload is always exactly 8 bits, one byte.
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
            o1.Add(0x01, "Failure!");
            map = o1;
            // Only a reply of exactly one byte is decoded, so any other length leaves RtCode and
            // RtMsg as they were.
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
