/*
 * Builds the stop command (id 0xFF), which carries no body, and maps its one-byte reply to status
 * text.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// body为空
    /// </summary>
    public class MsgBaseStop : Message
    {
        public MsgBaseStop()
        {
            try
            {

                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0xFF;
                m = 0x00;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Nothing to pack: m stays 0 from the constructor, so toBytes writes a zero length and no
        /// body.
        /// </summary>
        public override void pack() { ;}

        /// <summary>
        /// return parameter setting result
        /// </summary>
        public override void ackUnpack()
        {
            // Codes 0x00 and 0x01 have text; other codes update only RtCode, and bodies that are
            // not exactly one byte long are ignored.
            Dictionary<byte, string> map = new Dictionary<byte, string>();
            map.Add(0x00, "Success.");
            map.Add(0x01, "Save failure.");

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
