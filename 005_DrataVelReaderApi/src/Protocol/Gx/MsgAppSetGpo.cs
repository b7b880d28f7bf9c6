/*
 * Builds the payload of a request that sets the state of up to 64 numbered GPO ports plus an
 * optional keep time, and reads the one-byte reply code. Callers either fill Gpo1 through Gpo64
 * and KeepTime, or fill DicGPO. pack checks DicGPO first, and if it holds any entry it encodes
 * only those pairs and ignores every other property. In the property path, each port whose value
 * is not 0xff is written as a port-number byte followed by a state byte, in ascending port order,
 * and a keep time other than 0xffff is appended last behind a 0xff tag byte. pack stores the bytes
 * in cData and their count in m, and ackUnpack later reads cData as the reply.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Set GPO state
    /// </summary>
    public class MsgAppSetGpo : Message
    {
        /// <summary>
        /// 0xff is the "not set" marker shared by all 64 port fields. pack writes a port only when
        /// its field differs from 0xff, so a fresh instance sends no ports, and the value 0xff
        /// itself can never be sent as a state through these properties.
        /// </summary>
        private byte gpo1 = 0xff;
        /// <summary>
        /// GPO 1 state
        /// </summary>
        public byte Gpo1
        {
            get { return gpo1; }
            // No range check is made here, so any byte other than 0xff is sent as the state, and
            // assigning 0xff again drops the port from the next pack.
            set { gpo1 = value; }
        }
        private byte gpo2 = 0xff;
        /// <summary>
        /// GPO 2 state
        /// </summary>
        public byte Gpo2
        {
            get { return gpo2; }
            set { gpo2 = value; }
        }
        private byte gpo3 = 0xff;
        /// <summary>
        /// GPO 3 state
        /// </summary>
        public byte Gpo3
        {
            get { return gpo3; }
            set { gpo3 = value; }
        }
        private byte gpo4 = 0xff;
        /// <summary>
        /// GPO 4 state
        /// </summary>
        public byte Gpo4
        {
            get { return gpo4; }
            set { gpo4 = value; }
        }
        private byte gpo5 = 0xff;
        /// <summary>
        /// GPO 5 state
        /// </summary>
        public byte Gpo5
        {
            get { return gpo5; }
            set { gpo5 = value; }
        }
        private byte gpo6 = 0xff;
        /// <summary>
        /// GPO 6 state
        /// </summary>
        public byte Gpo6
        {
            get { return gpo6; }
            set { gpo6 = value; }
        }
        private byte gpo7 = 0xff;
        /// <summary>
        /// GPO 7 state
        /// </summary>
        public byte Gpo7
        {
            get { return gpo7; }
            set { gpo7 = value; }
        }
        private byte gpo8 = 0xff;
        /// <summary>
        /// GPO 8 state
        /// </summary>
        public byte Gpo8
        {
            get { return gpo8; }
            set { gpo8 = value; }
        }
        private byte gpo9 = 0xff;
        /// <summary>
        /// GPO 9 state
        /// </summary>
        public byte Gpo9
        {
            get { return gpo9; }
            set { gpo9 = value; }
        }
        private byte gpo10 = 0xff;
        /// <summary>
        /// GPO 10 state
        /// </summary>
        public byte Gpo10
        {
            get { return gpo10; }
            set { gpo10 = value; }
        }

        /// <summary>
        /// Port 11 is written with port byte 0xb. The port byte always equals the property's number
        /// written in hex, from 0x1 for Gpo1 up to 0x40 for Gpo64.
        /// </summary>
        private byte gpo11 = 0xff;
        /// <summary>
        /// GPO 11 state
        /// </summary>
        public byte Gpo11
        {
            get { return gpo11; }
            set { gpo11 = value; }
        }
        private byte gpo12 = 0xff;
        /// <summary>
        /// GPO 12 state
        /// </summary>
        public byte Gpo12
        {
            get { return gpo12; }
            set { gpo12 = value; }
        }
        private byte gpo13 = 0xff;
        /// <summary>
        /// GPO 13 state
        /// </summary>
        public byte Gpo13
        {
            get { return gpo13; }
            set { gpo13 = value; }
        }
        private byte gpo14 = 0xff;
        /// <summary>
        /// GPO 14 state
        /// </summary>
        public byte Gpo14
        {
            get { return gpo14; }
            set { gpo14 = value; }
        }
        private byte gpo15 = 0xff;
        /// <summary>
        /// GPO 15 state
        /// </summary>
        public byte Gpo15
        {
            get { return gpo15; }
            set { gpo15 = value; }
        }
        private byte gpo16 = 0xff;
        /// <summary>
        /// GPO 16 state
        /// </summary>
        public byte Gpo16
        {
            get { return gpo16; }
            set { gpo16 = value; }
        }
        private byte gpo17 = 0xff;
        /// <summary>
        /// GPO 17 state
        /// </summary>
        public byte Gpo17
        {
            get { return gpo17; }
            set { gpo17 = value; }
        }
        private byte gpo18 = 0xff;
        /// <summary>
        /// GPO 18 state
        /// </summary>
        public byte Gpo18
        {
            get { return gpo18; }
            set { gpo18 = value; }
        }
        private byte gpo19 = 0xff;
        /// <summary>
        /// GPO 19 state
        /// </summary>
        public byte Gpo19
        {
            get { return gpo19; }
            set { gpo19 = value; }
        }

        /// <summary>
        /// Setting this back to 0xff after a real state is the only way this class offers to remove
        /// the port from later packs, since pack never resets any field.
        /// </summary>
        private byte gpo20 = 0xff;
        /// <summary>
        /// GPO 20 state
        /// </summary>
        public byte Gpo20
        {
            get { return gpo20; }
            set { gpo20 = value; }
        }
        private byte gpo21 = 0xff;
        /// <summary>
        /// GPO 21 state
        /// </summary>
        public byte Gpo21
        {
            get { return gpo21; }
            set { gpo21 = value; }
        }
        private byte gpo22 = 0xff;
        /// <summary>
        /// GPO 22 state
        /// </summary>
        public byte Gpo22
        {
            get { return gpo22; }
            set { gpo22 = value; }
        }
        private byte gpo23 = 0xff;
        /// <summary>
        /// GPO 23 state
        /// </summary>
        public byte Gpo23
        {
            get { return gpo23; }
            set { gpo23 = value; }
        }
        private byte gpo24 = 0xff;
        /// <summary>
        /// GPO 24 state
        /// </summary>
        public byte Gpo24
        {
            get { return gpo24; }
            set { gpo24 = value; }
        }
        private byte gpo25 = 0xff;
        /// <summary>
        /// GPO 25 state
        /// </summary>
        public byte Gpo25
        {
            get { return gpo25; }
            set { gpo25 = value; }
        }
        private byte gpo26 = 0xff;
        /// <summary>
        /// GPO 26 state
        /// </summary>
        public byte Gpo26
        {
            get { return gpo26; }
            set { gpo26 = value; }
        }

        /// <summary>
        /// Values stored here reach the payload only when DicGPO is null or empty, because a
        /// non-empty DicGPO makes pack return before any Gpo field is read.
        /// </summary>
        private byte gpo27 = 0xff;
        /// <summary>
        /// GPO 27 state
        /// </summary>
        public byte Gpo27
        {
            get { return gpo27; }
            set { gpo27 = value; }
        }
        private byte gpo28 = 0xff;
        /// <summary>
        /// GPO 28 state
        /// </summary>
        public byte Gpo28
        {
            get { return gpo28; }
            set { gpo28 = value; }
        }
        private byte gpo29 = 0xff;
        /// <summary>
        /// GPO 29 state
        /// </summary>
        public byte Gpo29
        {
            get { return gpo29; }
            set { gpo29 = value; }
        }
        private byte gpo30 = 0xff;
        /// <summary>
        /// GPO 30 state
        /// </summary>
        public byte Gpo30
        {
            get { return gpo30; }
            set { gpo30 = value; }
        }
        private byte gpo31 = 0xff;
        /// <summary>
        /// GPO 31 state
        /// </summary>
        public byte Gpo31
        {
            get { return gpo31; }
            set { gpo31 = value; }
        }
        private byte gpo32 = 0xff;
        /// <summary>
        /// GPO 32 state
        /// </summary>
        public byte Gpo32
        {
            get { return gpo32; }
            set { gpo32 = value; }
        }
        private byte gpo33 = 0xff;
        /// <summary>
        /// GPO 33 state
        /// </summary>
        public byte Gpo33
        {
            get { return gpo33; }
            set { gpo33 = value; }
        }

        /// <summary>
        /// pack reads the fields without clearing them, so packing the same instance twice sends
        /// every port that is still set both times.
        /// </summary>
        private byte gpo34 = 0xff;
        /// <summary>
        /// GPO 34 state
        /// </summary>
        public byte Gpo34
        {
            get { return gpo34; }
            set { gpo34 = value; }
        }
        private byte gpo35 = 0xff;
        /// <summary>
        /// GPO 35 state
        /// </summary>
        public byte Gpo35
        {
            get { return gpo35; }
            set { gpo35 = value; }
        }
        private byte gpo36 = 0xff;
        /// <summary>
        /// GPO 36 state
        /// </summary>
        public byte Gpo36
        {
            get { return gpo36; }
            set { gpo36 = value; }
        }
        private byte gpo37 = 0xff;
        /// <summary>
        /// GPO 37 state
        /// </summary>
        public byte Gpo37
        {
            get { return gpo37; }
            set { gpo37 = value; }
        }
        private byte gpo38 = 0xff;
        /// <summary>
        /// GPO 38 state
        /// </summary>
        public byte Gpo38
        {
            get { return gpo38; }
            set { gpo38 = value; }
        }
        private byte gpo39 = 0xff;
        /// <summary>
        /// GPO 39 state
        /// </summary>
        public byte Gpo39
        {
            get { return gpo39; }
            set { gpo39 = value; }
        }
        private byte gpo40 = 0xff;
        /// <summary>
        /// GPO 40 state
        /// </summary>
        public byte Gpo40
        {
            get { return gpo40; }
            set { gpo40 = value; }
        }

        /// <summary>
        /// Each port that is set adds 16 bits to the scratch buffer. With all 64 set plus a keep
        /// time, the total is 64*16 + 24 = 1048 bits.
        /// </summary>
        private byte gpo41 = 0xff;
        /// <summary>
        /// GPO 41 state
        /// </summary>
        public byte Gpo41
        {
            get { return gpo41; }
            set { gpo41 = value; }
        }
        private byte gpo42 = 0xff;
        /// <summary>
        /// GPO 42 state
        /// </summary>
        public byte Gpo42
        {
            get { return gpo42; }
            set { gpo42 = value; }
        }
        private byte gpo43 = 0xff;
        /// <summary>
        /// GPO 43 state
        /// </summary>
        public byte Gpo43
        {
            get { return gpo43; }
            set { gpo43 = value; }
        }
        private byte gpo44 = 0xff;
        /// <summary>
        /// GPO 44 state
        /// </summary>
        public byte Gpo44
        {
            get { return gpo44; }
            set { gpo44 = value; }
        }
        private byte gpo45 = 0xff;
        /// <summary>
        /// GPO 45 state
        /// </summary>
        public byte Gpo45
        {
            get { return gpo45; }
            set { gpo45 = value; }
        }
        private byte gpo46 = 0xff;
        /// <summary>
        /// GPO 46 state
        /// </summary>
        public byte Gpo46
        {
            get { return gpo46; }
            set { gpo46 = value; }
        }

        /// <summary>
        /// pack gives no meaning to state values other than the 0xff marker; whatever byte is
        /// stored is copied unchanged into the state slot.
        /// </summary>
        private byte gpo47 = 0xff;
        /// <summary>
        /// GPO 47 state
        /// </summary>
        public byte Gpo47
        {
            get { return gpo47; }
            set { gpo47 = value; }
        }
        private byte gpo48 = 0xff;
        /// <summary>
        /// GPO 48 state
        /// </summary>
        public byte Gpo48
        {
            get { return gpo48; }
            set { gpo48 = value; }
        }
        private byte gpo49 = 0xff;
        /// <summary>
        /// GPO 49 state
        /// </summary>
        public byte Gpo49
        {
            get { return gpo49; }
            set { gpo49 = value; }
        }
        private byte gpo50 = 0xff;
        /// <summary>
        /// GPO 50 state
        /// </summary>
        public byte Gpo50
        {
            get { return gpo50; }
            set { gpo50 = value; }
        }
        private byte gpo51 = 0xff;
        /// <summary>
        /// GPO 51 state
        /// </summary>
        public byte Gpo51
        {
            get { return gpo51; }
            set { gpo51 = value; }
        }
        private byte gpo52 = 0xff;
        /// <summary>
        /// GPO 52 state
        /// </summary>
        public byte Gpo52
        {
            get { return gpo52; }
            set { gpo52 = value; }
        }
        private byte gpo53 = 0xff;
        /// <summary>
        /// GPO 53 state
        /// </summary>
        public byte Gpo53
        {
            get { return gpo53; }
            set { gpo53 = value; }
        }
        private byte gpo54 = 0xff;
        /// <summary>
        /// GPO 54 state
        /// </summary>
        public byte Gpo54
        {
            get { return gpo54; }
            set { gpo54 = value; }
        }
        private byte gpo55 = 0xff;
        /// <summary>
        /// GPO 55 state
        /// </summary>
        public byte Gpo55
        {
            get { return gpo55; }
            set { gpo55 = value; }
        }

        private byte gpo56 = 0xff;
        /// <summary>
        /// GPO 56 state
        /// </summary>
        public byte Gpo56
        {
            get { return gpo56; }
            set { gpo56 = value; }
        }
        private byte gpo57 = 0xff;
        /// <summary>
        /// GPO 57 state
        /// </summary>
        public byte Gpo57
        {
            get { return gpo57; }
            set { gpo57 = value; }
        }
        private byte gpo58 = 0xff;
        /// <summary>
        /// GPO 58 state
        /// </summary>
        public byte Gpo58
        {
            get { return gpo58; }
            set { gpo58 = value; }
        }
        private byte gpo59 = 0xff;
        /// <summary>
        /// GPO 59 state
        /// </summary>
        public byte Gpo59
        {
            get { return gpo59; }
            set { gpo59 = value; }
        }
        private byte gpo60 = 0xff;
        /// <summary>
        /// GPO 60 state
        /// </summary>
        public byte Gpo60
        {
            get { return gpo60; }
            set { gpo60 = value; }
        }
        private byte gpo61 = 0xff;
        /// <summary>
        /// GPO 61 state
        /// </summary>
        public byte Gpo61
        {
            get { return gpo61; }
            set { gpo61 = value; }
        }
        private byte gpo62 = 0xff;
        /// <summary>
        /// GPO 62 state
        /// </summary>
        public byte Gpo62
        {
            get { return gpo62; }
            set { gpo62 = value; }
        }

        private byte gpo63 = 0xff;
        /// <summary>
        /// GPO 63 state
        /// </summary>
        public byte Gpo63
        {
            get { return gpo63; }
            set { gpo63 = value; }
        }
        /// <summary>
        /// This is the last port field, and its port byte 0x40 is the highest the property path
        /// writes, which keeps every port byte below the 0xff tag that marks keep time.
        /// </summary>
        private byte gpo64 = 0xff;
        /// <summary>
        /// GPO 64 state
        /// </summary>
        public byte Gpo64
        {
            get { return gpo64; }
            set { gpo64 = value; }
        }
        /// <summary>
        /// Defaults to an empty dictionary, so the property path is used unless entries are added.
        /// The setter also accepts null, which pack treats the same as empty.
        /// </summary>
        private Dictionary<byte, byte> dicGPO = new Dictionary<byte, byte>();
        /// <summary>
        /// 0xffff means no keep time. pack appends the tag and the 16-bit value only when keepTime
        /// differs from it, so 0xffff itself cannot be sent.
        /// </summary>
        private ushort keepTime = 0xffff;
        /// <summary>
        /// Keep time
        /// </summary>
        public ushort KeepTime
        {
            get { return keepTime; }
            set { keepTime = value; }
        }
        /// <summary>
        /// GPO port number to state map
        /// </summary>
        public Dictionary<byte, byte> DicGPO
        {
            // Returns the field's reference, not a copy, so entries added through this getter
            // affect the next pack directly.
            get { return dicGPO; }
            // Keys and values are whole bytes, so through this map a key can name ports above 64
            // and a value may be 0xff, neither of which the Gpo properties can express.
            set { dicGPO = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MsgAppSetGpo()
        {
            // Sets the message-type fields for this request before any payload exists. m starts at
            // 0, and each pack later sets it to cData.Length.
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 9;
                m = 0x00;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Package Message
        /// </summary>
        public override void pack()
        {
            // Scratch buffer holding one bool per bit, BUFFER_SIZE*8 in all. index counts bits
            // written so far, so each field advances it by its width and the final index is the
            // exact payload length in bits. For example, two ports and a keep time take
            // 8+8+8+8+8+16 = 56 bits.
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            // A non-empty DicGPO takes priority: its pairs are encoded and the method returns, so
            // Gpo1..Gpo64 and KeepTime are never sent in the same message as dictionary entries. A
            // null or empty map falls through to the property path.
            if (this.DicGPO != null && dicGPO.Count > 0)
            {
                // Each entry becomes a key byte followed by a value byte, and no keep time is
                // added in this branch. Entries go out in Dictionary enumeration order, which the
                // type does not define as sorted, so port order on the wire can differ from the
                // property path's ascending order.
                foreach (var item in dicGPO)
                {
                    // The byte key and value widen to int implicitly and are written as 8 bits
                    // each, so any value from 0 to 255 fits without loss.
                    Util.ConvertIntToBitArray(item.Key, 8).CopyTo(temp, index);
                    index += 8;
                    Util.ConvertIntToBitArray(item.Value, 8).CopyTo(temp, index);
                    index += 8;
                }
                // Trims the scratch buffer to the bits actually written, so the byte conversion
                // sees only the payload. For example, a single entry {3: 1} gives index 16: the
                // bits of 3 followed by the bits of 1.
                bool[] temp1 = new bool[index];
                Array.Copy(temp, 0, temp1, 0, index);
                cData = Util.ConvertBitArrayToByteArray(temp1);
                // Both branches leave m equal to cData.Length. The early return keeps the property
                // path from appending to or overwriting this result.
                m = cData.Length;
                return;
            }

            // Property path: ports are tested in fixed order from 1 to 64, so the output is sorted
            // by port no matter what order the properties were assigned in. For example, setting
            // Gpo5 = 0 and then Gpo2 = 1 packs as 2, 1, 5, 0.
            if (0xff != gpo1)
            {
                // The pair layout is port byte then state byte, the same key-then-value layout the
                // DicGPO branch uses.
                Util.ConvertIntToBitArray(0x1, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo1, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo2)
            {
                Util.ConvertIntToBitArray(0x2, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo2, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo3)
            {
                Util.ConvertIntToBitArray(0x3, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo3, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo4)
            {
                Util.ConvertIntToBitArray(0x4, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo4, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo5)
            {
                Util.ConvertIntToBitArray(0x5, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo5, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo6)
            {
                Util.ConvertIntToBitArray(0x6, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo6, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo7)
            {
                Util.ConvertIntToBitArray(0x7, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo7, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo8)
            {
                Util.ConvertIntToBitArray(0x8, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo8, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo9)
            {
                Util.ConvertIntToBitArray(0x9, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo9, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo10)
            {
                // Gpo10 uses 0xa, which is 10; the port literals count in hex.
                Util.ConvertIntToBitArray(0xa, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo10, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo11)
            {
                Util.ConvertIntToBitArray(0xb, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo11, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo12)
            {
                Util.ConvertIntToBitArray(0xc, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo12, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo13)
            {
                Util.ConvertIntToBitArray(0xd, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo13, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo14)
            {
                Util.ConvertIntToBitArray(0xe, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo14, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo15)
            {
                Util.ConvertIntToBitArray(0xf, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo15, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo16)
            {
                // 0x10 is port 16, not 10: the hex literals continue counting on from 0xf.
                Util.ConvertIntToBitArray(0x10, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo16, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo17)
            {
                Util.ConvertIntToBitArray(0x11, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo17, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo18)
            {
                Util.ConvertIntToBitArray(0x12, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo18, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo19)
            {
                Util.ConvertIntToBitArray(0x13, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo19, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo20)
            {
                Util.ConvertIntToBitArray(0x14, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo20, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo21)
            {
                Util.ConvertIntToBitArray(0x15, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo21, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo22)
            {
                Util.ConvertIntToBitArray(0x16, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo22, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo23)
            {
                Util.ConvertIntToBitArray(0x17, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo23, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo24)
            {
                Util.ConvertIntToBitArray(0x18, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo24, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo25)
            {
                Util.ConvertIntToBitArray(0x19, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo25, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo26)
            {
                Util.ConvertIntToBitArray(0x1a, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo26, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo27)
            {
                Util.ConvertIntToBitArray(0x1b, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo27, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo28)
            {
                Util.ConvertIntToBitArray(0x1c, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo28, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo29)
            {
                Util.ConvertIntToBitArray(0x1d, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo29, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo30)
            {
                Util.ConvertIntToBitArray(0x1e, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo30, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo31)
            {
                Util.ConvertIntToBitArray(0x1f, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo31, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo32)
            {
                // 0x20 is port 32.
                Util.ConvertIntToBitArray(0x20, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo32, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo33)
            {
                Util.ConvertIntToBitArray(0x21, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo33, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo34)
            {
                Util.ConvertIntToBitArray(0x22, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo34, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo35)
            {
                Util.ConvertIntToBitArray(0x23, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo35, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo36)
            {
                Util.ConvertIntToBitArray(0x24, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo36, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo37)
            {
                Util.ConvertIntToBitArray(0x25, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo37, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo38)
            {
                Util.ConvertIntToBitArray(0x26, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo38, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo39)
            {
                Util.ConvertIntToBitArray(0x27, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo39, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo40)
            {
                Util.ConvertIntToBitArray(0x28, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo40, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo41)
            {
                Util.ConvertIntToBitArray(0x29, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo41, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo42)
            {
                // 0x2A through 0x2F are written in uppercase but hold the same kind of value as
                // the lowercase literals: ports 42 through 47.
                Util.ConvertIntToBitArray(0x2A, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo42, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo43)
            {
                Util.ConvertIntToBitArray(0x2B, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo43, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo44)
            {
                Util.ConvertIntToBitArray(0x2C, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo44, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo45)
            {
                Util.ConvertIntToBitArray(0x2D, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo45, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo46)
            {
                Util.ConvertIntToBitArray(0x2E, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo46, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo47)
            {
                Util.ConvertIntToBitArray(0x2F, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo47, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo48)
            {
                Util.ConvertIntToBitArray(0x30, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo48, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo49)
            {
                Util.ConvertIntToBitArray(0x31, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo49, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo50)
            {
                Util.ConvertIntToBitArray(0x32, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo50, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo51)
            {
                Util.ConvertIntToBitArray(0x33, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo51, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo52)
            {
                Util.ConvertIntToBitArray(0x34, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo52, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo53)
            {
                Util.ConvertIntToBitArray(0x35, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo53, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo54)
            {
                Util.ConvertIntToBitArray(0x36, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo54, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo55)
            {
                Util.ConvertIntToBitArray(0x37, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo55, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo56)
            {
                Util.ConvertIntToBitArray(0x38, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo56, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo57)
            {
                Util.ConvertIntToBitArray(0x39, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo57, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo58)
            {
                Util.ConvertIntToBitArray(0x3a, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo58, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo59)
            {
                Util.ConvertIntToBitArray(0x3b, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo59, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo60)
            {
                Util.ConvertIntToBitArray(0x3c, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo60, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo61)
            {
                Util.ConvertIntToBitArray(0x3d, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo61, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo62)
            {
                Util.ConvertIntToBitArray(0x3e, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo62, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo63)
            {
                Util.ConvertIntToBitArray(0x3f, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo63, 8).CopyTo(temp, index);
                index += 8;
            }
            if (0xff != gpo64)
            {
                // 0x40 is port 64, the last and highest port byte this path writes.
                Util.ConvertIntToBitArray(0x40, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(gpo64, 8).CopyTo(temp, index);
                index += 8;
            }

            // Keep time comes after all port pairs and is preceded by a 0xff tag byte. Because
            // port bytes here stop at 0x40, the tag cannot be read as a port number. Unlike a port
            // state, the value takes 16 bits. For example, KeepTime = 100 with no ports set gives
            // index 24: the 0xff tag, then 100 in 16 bits.
            if (0xffff != keepTime)
            {
                Util.ConvertIntToBitArray(0xff, 8).CopyTo(temp, index);
                index += 8;
                Util.ConvertIntToBitArray(keepTime, 16).CopyTo(temp, index);
                index += 16;
            }

            // If no port is set and keepTime is 0xffff, index stays 0 and an empty bit array is
            // converted, so the request carries no GPO data at all.
            bool[] output1 = new bool[index];
            Array.Copy(temp, 0, output1, 0, index);
            cData = Util.ConvertBitArrayToByteArray(output1);
            m = cData.Length;
        }
        /// <summary>
        /// Unpack ack message
        /// </summary>
        public override void ackUnpack()
        {
            // Reply codes this class can translate to text. Only 0x00 and 0x01 have entries.
            Dictionary<byte, string> dics = new Dictionary<byte, string>
            {
                { 0x00, "Success." },
                { 0x01, "port is not supported." }
            };

            // The reply must be exactly one byte. A null cData or any other length leaves both
            // RtCode and RtMsg as they were.
            if ((null != cData) && (1 == cData.Length))
            {
                // RtCode is set for any single-byte reply, but RtMsg only for codes found in dics.
                // For example, a reply of 0x05 sets RtCode to 5 and leaves RtMsg unchanged.
                this.RtCode = cData[0];
                if (dics.ContainsKey(RtCode))
                {
                    this.RtMsg = dics[RtCode];
                }
            }
        }
    }
}
