/*
 * Decodes notification payloads that arrive from the reader and builds a few small requests, each
 * class a Message subclass working on the inherited cData byte buffer. The tag-report classes turn
 * cData into a bit array and walk it with a running bit offset. They read fixed fields first, then
 * loop over one-byte tags, each followed by a tag-specific field, until the offset reaches the end
 * of the buffer. The completion classes turn a single status byte into RtCode and a text RtMsg.
 * The request classes set their message type and id in the constructor, pack() writes one 32-bit
 * value into cData and stores its length in m, and ackUnpack() reads the one-byte status of the
 * reply.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Text;
using System.Globalization;
using DrataVel.Reader.Api.DAL;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Tag report whose payload starts with a length-prefixed EPC, a 16-bit PC and an antenna byte,
    /// followed by optional tagged fields (0x1, 0x2, 0x3, 0x4, 0x8, 0x9, 0xA).
    /// </summary>
    public class LogBaseGJbInfo : Message
    {
        /// <summary>
        /// Each identifier is kept twice, as raw bytes and as hex text built from those bytes; both
        /// stay null when the EPC length field is zero.
        /// </summary>
        string epc = null;
        byte[] bEpc = null;
        string tid = null;
        byte[] bTid = null;

        /// <summary>
        /// Read from the fixed 16-bit field that follows the EPC bytes, so it is present even when
        /// the EPC is empty.
        /// </summary>
        ushort pc;

        byte antId;
        byte rssi;

        byte result;

        /// <summary>
        /// Hex text of the tag 0x4 block; set only when that block has a nonzero length.
        /// </summary>
        string userdata = null;
        byte[] bUser;

        /// <summary>
        /// Filled from tag 0xA, which has the same 16-bit length plus bytes layout as the TID and
        /// user blocks.
        /// </summary>
        string epcBlock = null;
        byte[] bEpcBlock;
        /// <summary>
        /// Filled from tag 0x8 as a 32-bit value; stays 0 when the tag is absent.
        /// </summary>
        uint frequencyPoint;
        byte phase;
        #region 属性
        public string Epc
        {
            get { return epc; }
            set { epc = value; }
        }

        public byte[] BEpc
        {
            get { return bEpc; }
            set { bEpc = value; }
        }

        public string Tid
        {
            get { return tid; } 
            set { tid = value; } 
        }

        public byte[] BTid
        {
            get { return bTid; }
            set { bTid = value; }
        }

        public ushort Pc
        {
            get { return pc; }
            set { pc = value; }
        }

        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }

        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }

        public byte Result
        {
            get { return result; }
            set { result = value; }
        }

        public string Userdata
        {
            get { return userdata; }
            set { userdata = value; }
        }

        public byte[] BUser
        {
            get { return bUser; }
            set { bUser = value; }
        }

        public uint FrequencyPoint
        {
            get { return frequencyPoint; }
            set { frequencyPoint = value; }
        }

        public byte Phase
        {
            get { return phase; }
            set { phase = value; }
        }

        public string EpcBlock
        {
            get { return epcBlock; }
            set { epcBlock = value; }
        }

        public byte[] BEpcBlock
        {
            get { return bEpcBlock; }
            set { bEpcBlock = value; }
        }

        

        #endregion

        /// <summary>
        /// Parses cData in one forward pass; fields whose tags never appear keep their previous
        /// values, and an empty or null cData changes nothing.
        /// </summary>
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                // i counts bits, not bytes; the code relies on every CalculateVal call moving i
                // past the field it read, so i / 8 is the byte index handed to Array.Copy.
                int i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                // Example: for cData 00 02 AB CD 30 00 01 01 C8, the length field is 2, the EPC is
                // bytes AB CD, i moves to 48, the PC comes from bytes 4-5, the antenna from byte
                // 6, and the loop reads tag 0x01 followed by an RSSI byte of C8.
                UInt16 epcLen = (UInt16)Util.CalculateVal(ref temp, ref i, 16);
                if (epcLen > 0)
                {
                    this.bEpc = new byte[epcLen];
                    // The EPC bytes are copied directly from cData instead of through the bit
                    // array, so i must be advanced by hand by 8 bits per byte afterwards.
                    Array.Copy(this.cData, i / 8, this.bEpc, 0, epcLen);
                    this.Epc = Util.ConvertByteArrayToHexString(this.bEpc);
                    i += 8 * epcLen;
                }
                this.Pc = (UInt16)Util.CalculateVal(ref temp, ref i, 16);
                

                this.AntId = (byte)Util.CalculateVal(ref  temp, ref i, 8);

                // Loops while the bit offset is still inside the buffer; each pass reads one tag
                // byte and then only the bytes that tag defines.
                while (i / 8 < this.cData.Length)
                {
                    // A tag not listed below consumes only its own byte, so the byte after it is
                    // read as the next tag.
                    byte type = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                    switch (type)
                    {
                        case 0x1:
                            this.Rssi = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x2:
                            this.Result = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x3:
                            // bTid is replaced on every tag 0x3, even with length 0, which leaves
                            // an empty array while the tid text keeps whatever it held before.
                            UInt16 len = (UInt16)Util.CalculateVal(ref  temp, ref i, 16);
                            bTid = new byte[len];
                            if (len > 0)
                            {
                                Array.Copy(this.cData, i / 8, bTid, 0, len);
                                this.tid = Util.ConvertByteArrayToHexString(bTid);
                                i += 8 * len;
                            }
                            break;
                        case 0x4:
                            // User data uses the same 16-bit length plus bytes layout as the TID
                            // block.
                            UInt16 userLen = (UInt16)Util.CalculateVal(ref  temp, ref i, 16);
                            bUser = new byte[userLen];
                            if (userLen > 0)
                            {
                                Array.Copy(this.cData, i / 8, bUser, 0, userLen);
                                this.userdata = Util.ConvertByteArrayToHexString(bUser);
                                i += 8 * userLen;
                            }
                            break;
                        case 0x8:
                            // Frequency point is a 32-bit field, so this tag consumes five bytes
                            // including the tag byte.
                            this.frequencyPoint = (UInt32)Util.CalculateVal(ref  temp, ref i, 32);
                            break;
                        case 0x9:
                            this.phase = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0xA:
                            UInt16 epcBlockLen = (UInt16)Util.CalculateVal(ref  temp, ref i, 16);
                            bEpcBlock = new byte[epcBlockLen];
                            if (epcBlockLen > 0)
                            {
                                Array.Copy(this.cData, i / 8, bEpcBlock, 0, epcBlockLen);
                                EpcBlock = Util.ConvertByteArrayToHexString(bEpcBlock);
                                i += 8 * epcBlockLen;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// End-of-operation report; a one-byte payload becomes RtCode, and codes 0 to 2 also get a text
    /// RtMsg.
    /// </summary>
    [Serializable]
    public class LogBaseGJbOver : Message
    {
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Single operation complete."},
                {0x01, "Receive stop instruction."},
                {0x02, "A hardware failure causes an interrupt."}
            };
                // Only a payload of exactly one byte is decoded; longer payloads pass the outer
                // check but leave RtCode and RtMsg untouched.
                if (this.cData != null && cData.Length == 1)
                {
                    this.RtCode = this.cData[0];
                    // A code outside 0 to 2 is still stored in RtCode, but RtMsg keeps its earlier
                    // value.
                    if (dict.ContainsKey(RtCode))
                    {
                        RtMsg = dict[RtCode];
                    }

                }
            }
        }
    }

    /// <summary>
    /// Report carrying the MCU temperature as a raw unsigned 16-bit value.
    /// </summary>
    [Serializable]
    public class LogBaseMcuTemperature : Message
    {
        ushort temperature;

        #region 属性
        
        public UInt16 Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }
        #endregion

        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                int i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                // Only the first 16 bits are read; any further bytes are ignored, and no scaling
                // or sign conversion is applied.
                this.temperature = (UInt16)Util.CalculateVal(ref  temp, ref i, 16);
            }
        }
    }

    /// <summary>
    /// Model:LogBase6dInfo
    /// Table:下位机订阅6c标签数据推送
    /// </summary>
    [Serializable]
    public class LogBase6dInfo : Message
    {
        #region Model
        /// <summary>
        /// Fields of a tag report whose fixed part is a length-prefixed EPC and an antenna byte,
        /// with no PC field, followed by tagged fields.
        /// </summary>
        string epc = null;
        byte[] bEpc = null;
        byte antId;
        byte rssi;
        byte result;
        byte childAntId;
        /// <summary>
        /// Seconds since the Unix epoch with a millisecond fraction, parsed from tag 0x7; exposed
        /// through the Microseconds property.
        /// </summary>
        double utcSeconds;
        string strUtc;
        uint frequencyPoint;
        byte phase;
        uint serialNumber;
        /// <summary>
        /// Signed RSSI from tag 0x14, kept as Int16 so negative readings keep their sign.
        /// </summary>
        Int16 rssiDBm;
        #endregion

        #region 属性
        public string Epc
        {
            get { return epc; }
            set { epc = value; }
        }

        public byte[] BEpc
        {
            get { return bEpc; }
            set { bEpc = value; }
        }

        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }

        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }

        public byte Result
        {
            get { return result; }
            set { result = value; }
        }

        public byte ChildAntId
        {
            get { return childAntId; }
            set { childAntId = value; }
        }

        /// <summary>
        /// Returns the same seconds-with-fraction value stored by tag 0x7, not a count of
        /// microseconds.
        /// </summary>
        public double Microseconds
        {
            get { return utcSeconds; }
            set { utcSeconds = value; }
        }

        public string StrUtc
        {
            get { return strUtc; }
            set { strUtc = value; }
        }

        public uint FrequencyPoint
        {
            get { return frequencyPoint; }
            set { frequencyPoint = value; }
        }

        public byte Phase
        {
            get { return phase; }
            set { phase = value; }
        }

        public uint SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public Int16 RssiDBm
        {
            get { return rssiDBm; }
            set { rssiDBm = value; }
        }

        #endregion


        #region 方法

        public override void pack()
        {
        }

        /// <summary>
        /// Same walking scheme as the GJb report, but the antenna byte follows the EPC directly and
        /// the tag set adds 0x6, 0x7, 0x14, 0x22 and 0x23.
        /// </summary>
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Int32 i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);

                UInt16 epcLen = (UInt16)Util.CalculateVal(ref temp, ref i, 16);
                if (epcLen > 0)
                {
                    this.bEpc = new byte[epcLen];
                    Array.Copy(this.cData, i / 8, this.bEpc, 0, epcLen);
                    this.epc = Util.ConvertByteArrayToHexString(this.bEpc);
                    i += 8 * epcLen;
                }
                // Read even when the EPC length is 0, so the antenna byte then sits right after
                // the two length bytes.
                this.AntId = (byte)Util.CalculateVal(ref  temp, ref i, 8);

                while (i / 8 < this.cData.Length)
                {
                    byte type = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                    switch (type)
                    {
                        case 0x1:
                            this.Rssi = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x2:
                            this.Result = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x6:
                            this.childAntId = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x7:
                            // Builds "seconds.mmm" from two 32-bit fields, the second divided by
                            // 1000 and padded by D3; for example 1700000000 and 5000 give
                            // "1700000000.005", where without the padding the result would be
                            // ".5".
                            string secondsText = ((UInt32)Util.CalculateVal(ref  temp, ref i, 32)).ToString() + "." + (((UInt32)Util.CalculateVal(ref  temp, ref i, 32) / 1000)).ToString("D3");
                            utcSeconds = -1;
                            // The invariant culture keeps '.' as the decimal separator on any
                            // machine; if parsing fails, strUtc is not updated.
                            if (Double.TryParse(secondsText, NumberStyles.Float, CultureInfo.InvariantCulture, out utcSeconds))
                            {
                                // The seconds count from the UTC epoch and the result is moved
                                // into the machine's time zone. StrUtc is therefore local
                                // wall-clock text, formatted with millisecond precision.
                                DateTime timeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                timeStamp = timeStamp.AddSeconds(this.utcSeconds).ToLocalTime();
                                this.strUtc = timeStamp.ToString("yyyy.MM.dd HH:mm:ss.fff");
                            }
                            break;
                        case 0x8:
                            this.frequencyPoint = (UInt32)Util.CalculateVal(ref  temp, ref i, 32);
                            break;
                        case 0x9:
                            this.phase = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x14:
                            // The cast to Int16 reinterprets the 16 bits as signed, so a field of
                            // 0xFFC4 becomes -60.
                            this.rssiDBm = (Int16)Util.CalculateVal(ref  temp, ref i, 16);
                            break;
                        case 0x22:
                            this.SerialNumber = (UInt32)Util.CalculateVal(ref  temp, ref i, 32);
                            break;
                        // Tag 0x23 consumes only its tag byte; no value follows it in this layout.
                        case 0x23:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the EPC text followed by "|"; with no EPC the result is just "|".
        /// </summary>
        public override string ToString()
        {
            return epc + "|";
        }
        #endregion
    }

    /// <summary>
    /// Alarm report whose payload carries one result byte.
    /// </summary>
    [Serializable]
    public class LogBaseNxpEasAlarm : Message
    {
        byte easRT;

        #region 属性
        public byte EasRT
        {
            get { return easRT; }
            set { easRT = value; }
        }
        #endregion


        #region 方法
        public override void pack()
        {
        }

        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                int i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                // Only the first byte is read; extra bytes are ignored.
                EasRT = (byte)Util.CalculateVal(ref temp, ref i, 8);   
            }
        }
        #endregion

    }

    /// <summary>
    /// Tag report like LogBase6dInfo but with a leading type byte; for type 0 the EPC bytes are
    /// also rendered as readable text in ViewData.
    /// </summary>
    [Serializable]
    public class LogBaseTlInfo : Message
    {
        #region Model

        /// <summary>
        /// The leading payload byte; a value of 0 switches on the text conversion of the EPC.
        /// </summary>
        byte type;
        string epc = null;
        byte[] bEpc = null;
        byte antId;
        byte rssi;
        byte result;
        byte childAntId;
        double utcSeconds;
        
        string strUtc;
        uint frequencyPoint;
        byte phase;
        uint serialNumber;
        Int16 rssiDBm;

       


        string pre60bitData;
        byte firstCheck;
        byte firstFlag;
        string suf60bitData;
        byte secondCheck;
        byte secondFlag;

        /// <summary>
        /// Text produced by convertTlData from a 16-byte or 8-byte EPC; any other length leaves it
        /// unchanged.
        /// </summary>
        string viewData;

        #endregion

        #region 属性

        public Byte Type
        {
            get { return type; }
            set { type = value; }
        }
        public string Epc
        {
            get { return epc; }
            set { epc = value; }
        }

        public byte[] BEpc
        {
            get { return bEpc; }
            set { bEpc = value; }
        }

        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }

        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }

        public byte Result
        {
            get { return result; }
            set { result = value; }
        }

        public byte ChildAntId
        {
            get { return childAntId; }
            set { childAntId = value; }
        }        

        public double Microseconds
        {
            get { return utcSeconds; }
            set { utcSeconds = value; }
        }

        public string StrUtc
        {
            get { return strUtc; }
            set { strUtc = value; }
        }

        public uint FrequencyPoint
        {
            get { return frequencyPoint; }
            set { frequencyPoint = value; }
        }

        public byte Phase
        {
            get { return phase; }
            set { phase = value; }
        }

        public uint SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public Int16 RssiDBm
        {
            get { return rssiDBm; }
            set { rssiDBm = value; }
        }

        public string Pre60bitData
        {
            get { return pre60bitData; }
            set { pre60bitData = value; }
        }

        public byte FirstCheck
        {
            get { return firstCheck; }
            set { firstCheck = value; }
        }

        public byte FirstFlag {
            get { return firstFlag; }
            set { firstFlag = value; }
        }

        public string Suf60bitData {
            get { return suf60bitData; }
            set { suf60bitData = value; }
        }
        
        public byte SecondCheck
        {
            get { return secondCheck; }
            set { secondCheck = value; }
        }

        public byte SecondFlag
        {
            get { return secondFlag; }
            set { secondFlag = value; }
        }

        public string ViewData
        {
            get { return viewData; }
            set { viewData = value; }
        }

        #endregion

        #region 方法

        public override void pack()
        {
        }

        /// <summary>
        /// Reads the type byte, the length-prefixed EPC and the antenna byte, then the same tagged
        /// fields as LogBase6dInfo.
        /// </summary>
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Int32 i = 0;

                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                // The type byte comes before the EPC length, so every later offset is one byte
                // further than in LogBase6dInfo.
                this.type = (byte)Util.CalculateVal(ref temp, ref i, 8);
                UInt16 epcLen = (UInt16)Util.CalculateVal(ref temp, ref i, 16);
                if (epcLen > 0)
                {
                    this.bEpc = new byte[epcLen];
                    Array.Copy(this.cData, i / 8, this.bEpc, 0, epcLen);
                    this.epc = Util.ConvertByteArrayToHexString(this.bEpc);
                    i += 8 * epcLen;

                    // The conversion reads only bEpc, so it can run before the antenna and tagged
                    // fields are parsed; it is skipped when the EPC length is 0.
                    if(type == 0){
                        convertTlData();
                    }
                }
                this.AntId = (byte)Util.CalculateVal(ref  temp, ref i, 8);

                while (i / 8 < this.cData.Length)
                {
                    // A local name separate from the type field, so the tag bytes in the loop do
                    // not overwrite the leading type value.
                    byte _type = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                    switch (_type)
                    {
                        case 0x1:
                            this.Rssi = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x2:
                            this.Result = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x6:
                            this.childAntId = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x7:
                            // Same "seconds.mmm" construction, invariant-culture parse and
                            // local-time formatting as tag 0x7 in LogBase6dInfo.
                            string secondsText = ((UInt32)Util.CalculateVal(ref  temp, ref i, 32)).ToString() + "." + (((UInt32)Util.CalculateVal(ref  temp, ref i, 32) / 1000)).ToString("D3");
                            utcSeconds = -1;
                            if (Double.TryParse(secondsText, NumberStyles.Float, CultureInfo.InvariantCulture, out utcSeconds))
                            {
                                DateTime timeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                timeStamp = timeStamp.AddSeconds(this.utcSeconds).ToLocalTime();
                                this.strUtc = timeStamp.ToString("yyyy.MM.dd HH:mm:ss.fff");
                            }
                            break;
                        case 0x8:
                            this.frequencyPoint = (UInt32)Util.CalculateVal(ref  temp, ref i, 32);
                            break;
                        case 0x9:
                            this.phase = (byte)Util.CalculateVal(ref  temp, ref i, 8);
                            break;
                        case 0x14:
                            this.rssiDBm = (Int16)Util.CalculateVal(ref  temp, ref i, 16);
                            break;
                        case 0x22:
                            this.SerialNumber = (UInt32)Util.CalculateVal(ref  temp, ref i, 32);
                            break;
                        case 0x23:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public override string ToString()
        {
            return epc + "|";
        }

        /// <summary>
        /// Unpacks 6-bit groups from bEpc into printable ASCII: 20 characters for a 16-byte EPC and
        /// 10 for an 8-byte EPC.
        /// </summary>
        private void convertTlData()
        {
            if (this.bEpc != null)
            {
                // 16 bytes give 128 bits, read as two 60-bit halves with 4 bits between them,
                // which leaves the last 4 bits unread.
                if (this.bEpc.Length == 16)
                {
                    Int32 i = 0;
                    BitArray temp = Util.ConvertByteArrayToBitArray(this.bEpc);
                    byte[] bview = new byte[20];
                    int count = 0;
                    // j tracks the bit position and i the read offset; they move together, so j =
                    // 0 to 54 reads the first 10 groups, the jump at 60 moves both to 64, and 64
                    // to 118 reads the next 10.
                    for (int j = 0; j < 120; j += 6)
                    {
                        // Skips bits 60-63 so the second group of ten characters starts at bit 64.
                        if (j == 60)
                        {
                            j += 4;
                            i += 4;
                        }
                        byte b = (byte)Util.CalculateVal(ref temp, ref i, 6);
                        // Adding 0x20 shifts each 0 to 63 group into ASCII 0x20 to 0x5F, so 0
                        // becomes a space and 0x21 becomes 'A'.
                        bview[count] = (byte)(b + 0x20);
                        count++;
                    }
                    // Every byte is below 0x80 after the shift, so the ASCII decoding maps each
                    // one to exactly one character.
                    viewData = Encoding.ASCII.GetString(bview);
                }
                else if (this.bEpc.Length == 8)
                { 
                    // 8 bytes give 64 bits; ten 6-bit groups use bits 0-59 and the last 4 bits are
                    // not read.
                    Int32 i = 0;
                    BitArray temp = Util.ConvertByteArrayToBitArray(this.bEpc);
                    byte[] bview = new byte[10];
                    int count = 0;
                    for (int j = 0; j < 60; j += 6)
                    {
                        byte b = (byte)Util.CalculateVal(ref temp, ref i, 6);
                        bview[count] = (byte)(b + 0x20);
                        count++;
                    }
                    viewData = Encoding.ASCII.GetString(bview);
                }
                
            }
        }
        #endregion
    }

    /// <summary>
    /// Completion report with the same one-byte status handling and the same three messages as
    /// LogBaseGJbOver.
    /// </summary>
    [Serializable]
    public class LogBase6dOver : Message
    {
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                    {0x00, "Single operation complete."},
                    {0x01, "Receive stop instruction."},
                    {0x02, "A hardware failure causes an interrupt."}
                };
                if (this.cData != null && cData.Length == 1)
                {
                    this.RtCode = this.cData[0];
                    if (dict.ContainsKey(RtCode))
                    {
                        RtMsg = dict[RtCode];
                    }

                }
            }
        }
    }

    /// <summary>
    /// Completion report decoded exactly like LogBase6dOver.
    /// </summary>
    [Serializable]
    public class LogBaseTlOver : Message
    {
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Single operation complete."},
                {0x01, "Receive stop instruction."},
                {0x02, "A hardware failure causes an interrupt."}
            };
                if (this.cData != null && cData.Length == 1)
                {
                    this.RtCode = this.cData[0];
                    if (dict.ContainsKey(RtCode))
                    {
                        RtMsg = dict[RtCode];
                    }

                }
            }
        }
    }

    /// <summary>
    /// Report with a fixed 11-byte layout: a 32-bit index, a 16-bit tag count, a 32-bit UTC value
    /// and a flag byte.
    /// </summary>
    public class LogAppSlidingInventory : Message
    {
        uint index;
        ushort tagCount;
        uint utc;
        byte flag;

        #region 属性

        public LogAppSlidingInventory()
        {
        }


        #region 属性

        public UInt32 Index
        {
            get { return index; }
            set { index = value; }
        }

        public UInt16 TagCount
        {
            get { return tagCount; }
            set { tagCount = value; }
        }

        public UInt32 Utc
        {
            get { return utc; }
            set { utc = value; }
        }

        public byte Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        #endregion

        #endregion

        public override void ackUnpack()
        {
            // All four fields are read in a fixed order with no length check beyond a non-empty
            // payload.
            if (this.cData != null && cData.Length > 0)
            {
                Int32 i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                index = (UInt32)Util.CalculateVal(ref temp, ref i, 32);
                tagCount = (UInt16)Util.CalculateVal(ref temp, ref i, 16);
                utc = (UInt32)Util.CalculateVal(ref temp, ref i, 32);
                flag = (byte)Util.CalculateVal(ref temp, ref i, 8);
                // RtCode is set to 0 whenever a payload is present; no status is taken from the
                // data.
                this.RtCode = 0x00;
            }
        }
    }


    /// <summary>
    /// Report whose single payload byte is stored as AuthType.
    /// </summary>
    public class LogTestAuth : Message
    {
        byte authType;

        #region 属性

        public Byte AuthType
        {
            get { return authType; }
            set { authType = value; }
        }

        #endregion

        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Authorization required."},
                {0x01, "."},
                {0x02, "."}
                };
                if (this.cData != null && cData.Length == 1)
                {
                    // The payload byte goes into authType, not RtCode; RtCode is forced to 0, so
                    // RtMsg always gets the entry for code 0.
                    authType = cData[0];
                    RtCode = 0x00;
                    if (dict.ContainsKey(RtCode))
                    {
                        RtMsg = dict[RtCode];
                    }

                }
            }
        }
    }

    /// <summary>
    /// Report holding a list of RSSI detection entries, each built from 3 raw bytes.
    /// </summary>
    public class LogTestRssiDetection: Message
    {
        List<ParamRssiDetection> listRssiDetection;

        #region 属性
        public List<ParamRssiDetection> ListRssiDetection
        {
            get { return listRssiDetection; }
            set { listRssiDetection = value; }
        }
        #endregion

        #region 方法
        
        #region 组包方法
        public override void pack()
        {
         
        }
        #endregion

        #region 解包方法
        public override void ackUnpack()
        {
            // Payloads shorter than 4 bytes are ignored, and the list keeps its previous value,
            // which may be null.
            if (this.cData != null && cData.Length >= 4)
            {
                int i = 0;
                BitArray temp = Util.ConvertByteArrayToBitArray(this.cData);
                // A new list is created on each parse, so entries from an earlier payload are
                // dropped.
                listRssiDetection = new List<ParamRssiDetection>();
                while (i / 8 < this.cData.Length)
                {
                    // Each record starts with one count byte, but only whether it is nonzero
                    // matters: a value of 2 still consumes a single 3-byte block.
                    UInt32 num = (UInt32)Util.CalculateVal(ref  temp, ref i, 8*1);
                    if (num > 0)
                    {
                        // Example: 01 AA BB CC 00 01 11 22 33 yields two entries, built from AA BB
                        // CC and 11 22 33; the 00 byte consumes no data.
                        byte[] raw = new byte[3];
                        Array.Copy(this.cData, i / 8, raw, 0, raw.Length);
                        i += 8 * raw.Length;

                        ParamRssiDetection paramDetection = new ParamRssiDetection(raw);
                        listRssiDetection.Add(paramDetection);
                    }                
                }              
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Completion report for the RSSI test, decoded like the other Over classes.
    /// </summary>
    [Serializable]
    public class LogTestRssiOver : Message
    {
        public override void ackUnpack()
        {
            if (this.cData != null && cData.Length > 0)
            {
                Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Single operation complete."},
                {0x01, "Receive stop instruction."},
                {0x02, "A hardware failure causes an interrupt."}
                };
                if (this.cData != null && cData.Length == 1)
                {
                    this.RtCode = this.cData[0];
                    if (dict.ContainsKey(RtCode))
                    {
                        RtMsg = dict[RtCode];
                    }

                }
            }
        }
    }

    /// <summary>
    /// Request carrying a 32-bit antenna value, sent with type bits "0101" and id 0x40; its reply
    /// is a one-byte status.
    /// </summary>
    public class MegTest6cQuery : Message
    {
        UInt32 antennaNum;

        #region 属性

        public UInt32 AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// Sets the message type and id that identify this request; m starts at 0 until pack()
        /// fills cData.
        /// </summary>
        public MegTest6cQuery()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x40;
                m = 0;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Writes antennaNum as 32 bits into a scratch bit buffer sized from BUFFER_SIZE, trims it
        /// to the bits used, and converts those bits to bytes.
        /// </summary>
        public override void pack()
        {
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            Int32 i = 0;

            // i ends at 32, so the trimmed buffer is 32 bits and cData is 4 bytes.
            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(bitBuffer, i); i += 32;

            bool[] temp = new bool[i];
            Array.Copy(bitBuffer, 0, temp, 0, i);
            cData = Util.ConvertBitArrayToByteArray(temp);

            // m records the payload length and is set only after cData is rebuilt, so the two stay
            // in step.
            m = cData.Length;
        }

        /// <summary>
        /// Maps the reply's status byte to RtCode and, for codes 0 to 4, a text RtMsg; payloads
        /// other than one byte leave both unchanged.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Success."},
                {0x01, "Frequency parameter reader is not supported."},
                {0x02, "Port parameter reader is not supported."},
                {0x03, "Lock failure."},
                {0x04, "Other error."}
            };
            if (this.cData != null && cData.Length == 1)
            {
                this.RtCode = this.cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    RtMsg = dict[RtCode];
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Same layout and status codes as MegTest6cQuery, with message id 0x43.
    /// </summary>
    public class MegTest6cSelectQuery : Message
    {
        UInt32 antennaNum;

        #region 属性

        public UInt32 AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }

        #endregion

        #region 构造方法

        public MegTest6cSelectQuery()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x43;
                m = 0;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 方法

        public override void pack()
        {
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            Int32 i = 0;

            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(bitBuffer, i); i += 32;

            bool[] temp = new bool[i];
            Array.Copy(bitBuffer, 0, temp, 0, i);
            cData = Util.ConvertBitArrayToByteArray(temp);

            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Success."},
                {0x01, "Frequency parameter reader is not supported."},
                {0x02, "Port parameter reader is not supported."},
                {0x03, "Lock failure."},
                {0x04, "Other error."}
            };
            if (this.cData != null && cData.Length == 1)
            {
                this.RtCode = this.cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    RtMsg = dict[RtCode];
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Same layout and status codes as MegTest6cQuery, with message id 0x41.
    /// </summary>
    public class MegTest6cSelectQueryAck : Message
    {
        UInt32 antennaNum;

        #region 属性

        public UInt32 AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }


        #endregion

        #region 构造方法

        public MegTest6cSelectQueryAck()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x41;
                m = 0;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 方法

        public override void pack()
        {
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            Int32 i = 0;

            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(bitBuffer, i); i += 32;

            bool[] temp = new bool[i];
            Array.Copy(bitBuffer, 0, temp, 0, i);
            cData = Util.ConvertBitArrayToByteArray(temp);

            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Success."},
                {0x01, "Frequency parameter reader is not supported."},
                {0x02, "Port parameter reader is not supported."},
                {0x03, "Lock failure."},
                {0x04, "Other error."}
            };
            if (this.cData != null && cData.Length == 1)
            {
                this.RtCode = this.cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    RtMsg = dict[RtCode];
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Same layout and status codes as MegTest6cQuery, with message id 0x42.
    /// </summary>
    public class MegTest6cSelectQueryRep : Message
    {
        UInt32 antennaNum;

        #region 属性

        public UInt32 AntennaNum
        {
            get { return antennaNum; }
            set { antennaNum = value; }
        }

        #endregion

        #region 构造方法

        public MegTest6cSelectQueryRep()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x42;
                m = 0;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 方法

        public override void pack()
        {
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            Int32 i = 0;

            Util.ConvertIntToBitArray(antennaNum, 32).CopyTo(bitBuffer, i); i += 32;

            bool[] temp = new bool[i];
            Array.Copy(bitBuffer, 0, temp, 0, i);
            cData = Util.ConvertBitArrayToByteArray(temp);

            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, String> dict = new Dictionary<byte, string> { 
                {0x00, "Success."},
                {0x01, "Frequency parameter reader is not supported."},
                {0x02, "Port parameter reader is not supported."},
                {0x03, "Lock failure."},
                {0x04, "Other error."}
            };
            if (this.cData != null && cData.Length == 1)
            {
                this.RtCode = this.cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    RtMsg = dict[RtCode];
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Request with type bits "0001" and id 0x1D whose payload is one 32-bit serial number.
    /// </summary>
    public class MsgAppAckCache : Message
    {
        UInt32 serialNumber;

        #region 属性

        public UInt32 SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        #endregion

        #region 构造方法

        public MsgAppAckCache()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x1D;
                m = 0;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 方法

        public override void pack()
        {
            bool[] bitBuffer = new bool[BUFFER_SIZE * 8];
            Int32 i = 0;

            // Packs serialNumber as 32 bits, so cData becomes 4 bytes and m becomes 4.
            Util.ConvertIntToBitArray(serialNumber, 32).CopyTo(bitBuffer, i); i += 32;

            bool[] temp = new bool[i];
            Array.Copy(bitBuffer, 0, temp, 0, i);
            cData = Util.ConvertBitArrayToByteArray(temp);

            m = cData.Length;
        }
        /// <summary>
        /// The reply is not decoded; RtCode and RtMsg keep the values they already had.
        /// </summary>
        public override void ackUnpack()
        {
        }
        #endregion
    }
}
