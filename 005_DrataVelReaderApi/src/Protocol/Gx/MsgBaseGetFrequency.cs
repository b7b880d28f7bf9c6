/*
 * Parses the reader's working-frequency settings from a reply. The first byte gives both AutoIndex
 * and the Automatically flag. If the payload continues, a 16-bit count and that many
 * frequency-cursor bytes fill ListFreqCursor. RtCode is set to 0 at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取工作频率
    /// </summary>
    public class MsgBaseGetFrequency : Message
    {
        private bool automatically;
        public bool Automatically
        {
            get { return automatically; }
            set { automatically = value; }
        }

        private byte autoIndex;
        public byte AutoIndex
        {
            get { return autoIndex; }
            set { autoIndex = value; }
        }

        private List<byte> listFreqCursor;
        public List<byte> ListFreqCursor
        {
            get { return listFreqCursor; }
            set { listFreqCursor = value; }
        }

        public MsgBaseGetFrequency()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x06;
                m = 0;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null or empty cData leaves the fields, the list and RtCode unchanged.
        /// </summary>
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
                    // The same byte feeds both fields: 0x00 sets Automatically to true, and any
                    // other value sets it to false. In both cases the byte is kept in autoIndex.
                    byte value = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                    this.autoIndex = value;
                    this.automatically = (value == 0x00);
                    // A 1-byte reply stops here, and listFreqCursor keeps its previous value (null
                    // on a fresh object).
                    if (len < cData.Length * 8)
                    {
                        ushort p = (byte)Util.CalculateVal(ref bitArray, ref len, 16);
                        // A new list replaces any earlier one. For example, 01 00 02 0A 0B gives
                        // autoIndex 1, Automatically false, and a count of 2 with cursors 0x0A and
                        // 0x0B.
                        listFreqCursor = new List<byte>();
                        for (int i = 0; i < p; i++)
                        {
                            byte cursor = (byte)Util.CalculateVal(ref bitArray, ref len, 8);
                            listFreqCursor.Add(cursor);
                        }
                    }
                    RtCode = 0;
                }
            }
        }
    }
}
