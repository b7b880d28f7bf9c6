/*
 * Parses the reader's reply that maps each antenna port to a radio-frequency output port. The
 * constructor fixes the message type. ackUnpack then reads cData as a bit stream in fixed 3-byte
 * records, adds one DicHub entry per record, and sets RtCode to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取天线端口和射频输出端口对应表  
    /// </summary>
    public class MsgBaseGetAntennaHub: Message
    {
        /// <summary>
        /// Stays null until a non-empty reply is unpacked. It is not cleared between calls, so a
        /// second unpack adds to the same dictionary.
        /// </summary>
        private Dictionary<byte, ushort> dicHub;

        public Dictionary<byte, ushort> DicHub
        {
            get { return dicHub; }
            set { dicHub = value; }
        }

        public MsgBaseGetAntennaHub()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x08;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        public override void ackUnpack()
        {
            if (cData != null)
            {
                if (cData.Length == 0)
                {
                }
                else
                {
                    int len = 0;
                    BitArray bitArray = Util.ConvertByteArrayToBitArray(cData);
                    // Each record is an 8-bit antenna number followed by a 16-bit hub value, read
                    // through the shared bit cursor len. A 7-byte payload gives 7 / 3 = 2 records,
                    // and the last byte is ignored.
                    for (int i = 0; i < cData.Length / 3; i++)
                    {
                        byte antenna = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                        ushort hub = (ushort)Util.CalculateVal(ref bitArray, ref len, 16);

                        if (dicHub == null)
                        {
                            dicHub = new Dictionary<byte, ushort>();
                        }
                        // An antenna byte that repeats within one reply, or across replies into
                        // the same dictionary, makes Dictionary.Add throw.
                        dicHub.Add(antenna, hub);
                    }
                    RtCode = 0;
                }
            }
        }
    }
}
