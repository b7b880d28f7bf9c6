/*
 * Decodes a tag report grouped by EPC: a 16-bit EPC length and the EPC bytes, a 16-bit PC, then
 * type-tagged fields read until the payload ends. The one-byte type picks the property and the
 * width of its value: single bytes for RSSI, result and the first and last antenna numbers, a
 * 16-bit length plus bytes for TID, user and reserved blocks, two 32-bit words for each time, and
 * one 32-bit word for the cycle counters and per-antenna counts. Byte blocks are copied from cData
 * by byte index and scalar values come through the bit reader, both tracked by one bit offset.
 */
using System;
using System.Globalization;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 按照EPC组上报标签数据
    /// </summary>
    public class LogBaseEpcGroupReport : Message
    {

        /// <summary>
        /// Epc
        /// </summary>
        public string Epc
        {
            // Hex text of BEpc, set only when the EPC length is above zero, so on a new instance
            // it stays null for a report with no EPC bytes.
            get { return this.epc; }
            set { this.epc = value; }
        }

        /// <summary>
        /// Epc(byte[])
        /// </summary>
        public byte[] BEpc
        {
            // Raw EPC bytes; unlike the TID, user and reserved blocks, no empty array is made for
            // a zero length, so this stays null on a new instance.
            get { return this.bEpc; }
            set { this.bEpc = value; }
        }

        /// <summary>
        /// Pc
        /// </summary>
        public ushort Pc
        {
            // Read from the fixed 16-bit slot right after the EPC bytes, before any type byte, so
            // it is decoded before the type loop starts.
            get { return this.pc; }
            set { this.pc = value; }
        }

        /// <summary>
        /// 天线号
        /// </summary>
        public byte AntId
        {
            get { return this.antId; }
            set { this.antId = value; }
        }

        /// <summary>
        /// Rssi
        /// </summary>
        public byte Rssi
        {
            // Set by a type 0x01 field of one byte; a report without one leaves the earlier value.
            get { return this.rssi; }
            set { this.rssi = value; }
        }

        /// <summary>
        /// 操作结果:0成功
        /// </summary>
        public byte Result
        {
            // Set by a type 0x02 field of one byte.
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// Tid
        /// </summary>
        public string Tid
        {
            // Hex text of BTid from a type 0x03 field; a zero TID length empties BTid but leaves
            // this text as it was.
            get { return this.tid; }
            set { this.tid = value; }
        }

        /// <summary>
        /// Tid(byte[])
        /// </summary>
        public byte[] BTid
        {
            // Replaced by a new array on every type 0x03 field, including an empty one for a zero
            // length.
            get { return this.bTid; }
            set { this.bTid = value; }
        }

        /// <summary>
        /// 读取的内容
        /// </summary>
        public string Userdata
        {
            // Hex text of BUser from a type 0x04 field, written only when its length is above
            // zero.
            get { return this.userdata; }
            set { this.userdata = value; }
        }

        /// <summary>
        /// 读取的内容(byte[])
        /// </summary>
        public byte[] BUser
        {
            // Replaced on every type 0x04 field; the layout is a 16-bit byte count followed by the
            // bytes.
            get { return this.bUser; }
            set { this.bUser = value; }
        }

        /// <summary>
        /// Reserved 区数据
        /// </summary>
        public string Reserved
        {
            // Hex text of BRes from a type 0x05 field, written only for a nonzero length.
            get { return this.reserved; }
            set { this.reserved = value; }
        }

        /// <summary>
        /// Reserved 区数据(byte[])
        /// </summary>
        public byte[] BRes
        {
            // Replaced on every type 0x05 field, with an empty array when the length is 0.
            get { return this.bRes; }
            set { this.bRes = value; }
        }

        /// <summary>
        /// 第一次读到标签的天线号
        /// </summary>
        public byte FirstAntNo
        {
            // One byte from a type 0x08 field.
            get { return this.firstAntNo; }
            set { this.firstAntNo = value; }
        }

        /// <summary>
        /// 最后一次读到标签的天线号
        /// </summary>
        public byte LastAntNo
        {
            // One byte from a type 0x09 field.
            get { return this.lastAntNo; }
            set { this.lastAntNo = value; }
        }

        /// <summary>
        /// 第一次读到这个标签的时间 2020.06.24 14:25:44.024
        /// </summary>
        public string FirstTime
        {
            // Local-time text from a type 0x06 field in the form yyyy.MM.dd HH:mm:ss.fff; it is
            // left unchanged if the built number fails to parse.
            get { return this.firstTime; }
            set { this.firstTime = value; }
        }

        /// <summary>
        /// 最后一次读到标签的时间 2020.06.24 14:25:44.024
        /// </summary>
        public string LastTime
        {
            // Built from a type 0x07 field in the same way as FirstTime.
            get { return this.lastTime; }
            set { this.lastTime = value; }
        }

        /// <summary>
        ///循环盘点序号
        /// </summary>
        public uint CycleSerialNo
        {
            // 32-bit value from a type 0x0A field.
            get { return this.cycleSerialNo; }
            set { this.cycleSerialNo = value; }
        }

        /// <summary>
        /// 当前循环盘点到的标签总数
        /// </summary>
        public uint CycleTagTotalCount
        {
            // 32-bit value from a type 0x0B field.
            get { return this.cycleTagTotalCount; }
            set { this.cycleTagTotalCount = value; }
        }

        /// <summary>
        /// 标签在本次盘点中的序号
        /// </summary>
        public uint TagIndex
        {
            // 32-bit value from a type 0x0C field.
            get { return this.tagIndex; }
            set { this.tagIndex = value; }
        }

        /// <summary>
        /// 标签在当前循环中被读到的次数
        /// </summary>
        public uint TagReadCountByCycle
        {
            // 32-bit value from a type 0xFF field, the one type above 0x3F that carries data.
            get { return this.tagReadCountByCycle; }
            set { this.tagReadCountByCycle = value; }
        }

        /// <summary>
        /// 1号天线的标签读取统计
        /// </summary>
        public uint Ant1
        {
            // Ant1 to Ant32 come from types 0x20 to 0x3F. The antenna number is the type minus
            // 0x1F, so type 0x2A fills Ant11.
            get { return this.ant1; }
            set { this.ant1 = value; }
        }

        /// <summary>
        /// 2号天线的标签读取统计
        /// </summary>
        public uint Ant2
        {
            // Filled from type 0x21; each higher antenna number takes the next type value, up to
            // 0x3F.
            get { return this.ant2; }
            set { this.ant2 = value; }
        }

        /// <summary>
        /// 3号天线的标签读取统计
        /// </summary>
        public uint Ant3
        {
            get { return this.ant3; }
            set { this.ant3 = value; }
        }

        /// <summary>
        /// 4号天线的标签读取统计
        /// </summary>
        public uint Ant4
        {
            get { return this.ant4; }
            set { this.ant4 = value; }
        }

        /// <summary>
        /// 5号天线的标签读取统计
        /// </summary>
        public uint Ant5
        {
            get { return this.ant5; }
            set { this.ant5 = value; }
        }

        /// <summary>
        /// 6号天线的标签读取统计
        /// </summary>
        public uint Ant6
        {
            get { return this.ant6; }
            set { this.ant6 = value; }
        }

        /// <summary>
        /// 7号天线的标签读取统计
        /// </summary>
        public uint Ant7
        {
            get { return this.ant7; }
            set { this.ant7 = value; }
        }

        /// <summary>
        /// 8号天线的标签读取统计
        /// </summary>
        public uint Ant8
        {
            get { return this.ant8; }
            set { this.ant8 = value; }
        }

        /// <summary>
        /// 9号天线的标签读取统计
        /// </summary>
        public uint Ant9
        {
            get { return this.ant9; }
            set { this.ant9 = value; }
        }

        /// <summary>
        /// 10号天线的标签读取统计
        /// </summary>
        public uint Ant10
        {
            get { return this.ant10; }
            set { this.ant10 = value; }
        }

        /// <summary>
        /// 11号天线的标签读取统计
        /// </summary>
        public uint Ant11
        {
            get { return this.ant11; }
            set { this.ant11 = value; }
        }

        /// <summary>
        /// 12号天线的标签读取统计
        /// </summary>
        public uint Ant12
        {
            get { return this.ant12; }
            set { this.ant12 = value; }
        }

        /// <summary>
        /// 13号天线的标签读取统计
        /// </summary>
        public uint Ant13
        {
            get { return this.ant13; }
            set { this.ant13 = value; }
        }

        /// <summary>
        /// 14号天线的标签读取统计
        /// </summary>
        public uint Ant14
        {
            get { return this.ant14; }
            set { this.ant14 = value; }
        }

        /// <summary>
        /// 15号天线的标签读取统计
        /// </summary>
        public uint Ant15
        {
            get { return this.ant15; }
            set { this.ant15 = value; }
        }

        /// <summary>
        /// 16号天线的标签读取统计
        /// </summary>
        public uint Ant16
        {
            get { return this.ant16; }
            set { this.ant16 = value; }
        }

        /// <summary>
        /// 17号天线的标签读取统计
        /// </summary>
        public uint Ant17
        {
            get { return this.ant17; }
            set { this.ant17 = value; }
        }

        /// <summary>
        /// 18号天线的标签读取统计
        /// </summary>
        public uint Ant18
        {
            get { return this.ant18; }
            set { this.ant18 = value; }
        }

        /// <summary>
        /// 19号天线的标签读取统计
        /// </summary>
        public uint Ant19
        {
            get { return this.ant19; }
            set { this.ant19 = value; }
        }

        /// <summary>
        /// 20号天线的标签读取统计
        /// </summary>
        public uint Ant20
        {
            get { return this.ant20; }
            set { this.ant20 = value; }
        }

        /// <summary>
        /// 21号天线的标签读取统计
        /// </summary>
        public uint Ant21
        {
            get { return this.ant21; }
            set { this.ant21 = value; }
        }

        /// <summary>
        /// 22号天线的标签读取统计
        /// </summary>
        public uint Ant22
        {
            get { return this.ant22; }
            set { this.ant22 = value; }
        }

        /// <summary>
        /// 23号天线的标签读取统计
        /// </summary>
        public uint Ant23
        {
            get { return this.ant23; }
            set { this.ant23 = value; }
        }

        /// <summary>
        /// 24号天线的标签读取统计
        /// </summary>
        public uint Ant24
        {
            get { return this.ant24; }
            set { this.ant24 = value; }
        }

        /// <summary>
        /// 25号天线的标签读取统计
        /// </summary>
        public uint Ant25
        {
            get { return this.ant25; }
            set { this.ant25 = value; }
        }

        /// <summary>
        /// 26号天线的标签读取统计
        /// </summary>
        public uint Ant26
        {
            get { return this.ant26; }
            set { this.ant26 = value; }
        }

        /// <summary>
        /// 27号天线的标签读取统计
        /// </summary>
        public uint Ant27
        {
            get { return this.ant27; }
            set { this.ant27 = value; }
        }

        /// <summary>
        /// 28号天线的标签读取统计
        /// </summary>
        public uint Ant28
        {
            get { return this.ant28; }
            set { this.ant28 = value; }
        }

        /// <summary>
        /// 29号天线的标签读取统计
        /// </summary>
        public uint Ant29
        {
            get { return this.ant29; }
            set { this.ant29 = value; }
        }

        /// <summary>
        /// 30号天线的标签读取统计
        /// </summary>
        public uint Ant30
        {
            get { return this.ant30; }
            set { this.ant30 = value; }
        }

        /// <summary>
        /// 31号天线的标签读取统计
        /// </summary>
        public uint Ant31
        {
            get { return this.ant31; }
            set { this.ant31 = value; }
        }

        /// <summary>
        /// 32号天线的标签读取统计
        /// </summary>
        public uint Ant32
        {
            // Filled from type 0x3F, the highest antenna type.
            get { return this.ant32; }
            set { this.ant32 = value; }
        }

        /// <summary>
        /// ackUnpack resets none of these fields, so decoding a second payload into the same
        /// instance keeps any value the new report does not carry.
        /// </summary>
        private string epc;
        private Byte[] bEpc;
        private ushort pc;
        private byte antId;
        private byte rssi;
        private byte result;
        private String tid;
        private byte[] bTid;
        private String userdata;
        private byte[] bUser;
        private String reserved;
        private byte[] bRes;
        private byte firstAntNo;
        private byte lastAntNo;
        /// <summary>
        /// Times are kept as formatted text, not DateTime, already in the local zone of the machine
        /// that decodes them.
        /// </summary>
        private String firstTime;
        private String lastTime;
        private uint cycleSerialNo;
        private uint cycleTagTotalCount;
        private uint tagIndex;
        private uint tagReadCountByCycle;
        /// <summary>
        /// Each antenna count starts at 0 and changes only when its own type byte appears.
        /// </summary>
        private uint ant1;
        private uint ant2;
        private uint ant3;
        private uint ant4;
        private uint ant5;
        private uint ant6;
        private uint ant7;
        private uint ant8;
        private uint ant9;
        private uint ant10;
        private uint ant11;
        private uint ant12;
        private uint ant13;
        private uint ant14;
        private uint ant15;
        private uint ant16;
        private uint ant17;
        private uint ant18;
        private uint ant19;
        private uint ant20;
        private uint ant21;
        private uint ant22;
        private uint ant23;
        private uint ant24;
        private uint ant25;
        private uint ant26;
        private uint ant27;
        private uint ant28;
        private uint ant29;
        private uint ant30;
        private uint ant31;
        private uint ant32;

        /// <summary>
        /// 构造函数
        /// </summary>
        public LogBaseEpcGroupReport()
        {
        }

        /// <summary>
        /// 发送数据打包
        /// </summary>
        public override void pack()
        {

        }

        /// <summary>
        /// 日志上报数据解包
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty payload decodes nothing and leaves every property as it was.
            if (this.cData != null && this.cData.Length != 0)
            {
                // offset counts bits in adata; offset / 8 turns it into the byte index used by
                // each Array.Copy from cData.
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                // Example: an EPC length of 12 puts the EPC in bytes 2 to 13 and the PC in bytes
                // 14 and 15, so the first type byte is byte 16.
                var epcLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                // A zero length skips the copy, leaves BEpc and Epc untouched, and reads the PC
                // straight after the length.
                if (epcLen > 0)
                {
                    this.bEpc = new byte[epcLen];
                    // A length larger than the bytes left in cData makes Array.Copy throw, and the
                    // fields already read stay set.
                    Array.Copy(this.cData, offset / 8, this.bEpc, 0, epcLen);
                    this.epc = Util.ConvertByteArrayToHexString(this.bEpc);
                    // Array.Copy does not touch offset, so the EPC width is added by hand; without
                    // it the PC would be read from the first EPC bytes.
                    offset = offset + 8 * epcLen;
                }
                // The PC sits at a fixed position, so it is read outside the type loop and carries
                // no type byte.
                pc = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                // Every value is a whole number of bytes, so offset / 8 reaches cData.Length
                // exactly when the last field ends; for a 16-byte payload the loop stops when
                // offset reaches 128 bits.
                while (offset / 8 < cData.Length)
                {
                    // The type byte picks a case below and so fixes how many bytes its value
                    // takes; the value must be read fully before the next type.
                    var type = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                    switch (type)
                    {
                        // One-byte values: RSSI under 0x01 and result under 0x02.
                        case 0x01:
                            rssi = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x02:
                            result = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x03:
                            // TID, user and reserved blocks share this layout: a 16-bit byte
                            // count, then the bytes, copied by byte index.
                            var tidLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                            this.bTid = new byte[tidLen];
                            if (tidLen > 0)
                            {
                                Array.Copy(cData, offset / 8, this.bTid, 0, tidLen);
                                this.tid = Util.ConvertByteArrayToHexString(this.bTid);
                                // Moves offset past the copied bytes so the next type byte is read
                                // after the block.
                                offset = offset + 8 * tidLen;
                            }
                            break;
                        case 0x04:
                            // Example: a user block of 4 bytes adds 32 bits to offset after its
                            // type and count, so the whole field spans 7 bytes.
                            var userLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                            // The previous BUser is replaced even for a zero length, while
                            // userdata keeps its old text in that case.
                            bUser = new byte[userLen];
                            if (userLen > 0)
                            {
                                Array.Copy(cData, offset / 8, bUser, 0, userLen);
                                userdata = Util.ConvertByteArrayToHexString(bUser);
                                offset = offset + 8 * userLen;
                            }
                            break;
                        case 0x05:
                            // The reserved block follows the same layout as the TID and user
                            // blocks, so a reserved block of 0 bytes spans just 3 bytes: type and
                            // count.
                            var resLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                            bRes = new byte[resLen];
                            if (resLen > 0)
                            {
                                Array.Copy(cData, offset / 8, bRes, 0, resLen);
                                reserved = Util.ConvertByteArrayToHexString(bRes);
                                offset = offset + 8 * resLen;
                            }
                            break;
                        case 0x06:
                            var firstTs = -1.0;
                            // C# evaluates the two reads left to right: the seconds word first,
                            // then the second word cut to thousands by integer division, so
                            // 1593000000 and 500999 build the text 1593000000.500.
                            var firstTsMsStr = ((uint)Util.CalculateVal(ref adata, ref offset, 32)).ToString() + "." + ((uint)Util.CalculateVal(ref adata, ref offset, 32) / 1000).ToString("D3");
                            firstTs = -1.0;
                            // InvariantCulture makes the dot parse as the decimal point under any
                            // current culture; if parsing fails, firstTime keeps its earlier
                            // value.
                            if (double.TryParse(firstTsMsStr, NumberStyles.Float, CultureInfo.InvariantCulture, out firstTs))
                            {
                                // The seconds count from the UTC epoch, and the stored string
                                // reads as local clock time.
                                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                // AddSeconds takes a double, so the thousandths in the parsed
                                // number become the milliseconds of the result.
                                dt1970 = dt1970.AddSeconds(firstTs).ToLocalTime();
                                // The fff specifier prints three fraction digits, matching the
                                // three built into the parsed text.
                                firstTime = dt1970.ToString("yyyy.MM.dd HH:mm:ss.fff");
                            }
                            break;
                        case 0x07:
                            var lastTs = -1.0;
                            // Same two-word layout and conversion as type 0x06, written to
                            // lastTime.
                            var lastTsMsStr = ((uint)Util.CalculateVal(ref adata, ref offset, 32)).ToString() + "." + ((uint)Util.CalculateVal(ref adata, ref offset, 32) / 1000).ToString("D3");
                            lastTs = -1.0;
                            if (double.TryParse(lastTsMsStr, NumberStyles.Float, CultureInfo.InvariantCulture, out lastTs))
                            {
                                // Locals declared directly in a switch section share one scope
                                // across the whole switch, which is why lastTs differs from
                                // firstTs; dt1970 can repeat only because each sits inside its own
                                // if block.
                                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                dt1970 = dt1970.AddSeconds(lastTs).ToLocalTime();
                                // Uses the same text format as firstTime, so the two times display
                                // alike.
                                lastTime = dt1970.ToString("yyyy.MM.dd HH:mm:ss.fff");
                            }
                            break;
                        case 0x08:
                            // First and last antenna numbers arrive as single bytes under types
                            // 0x08 and 0x09.
                            firstAntNo = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x09:
                            lastAntNo = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                            break;
                        case 0x0A:
                            // Types 0x0A, 0x0B and 0x0C each carry one 32-bit value for the cycle
                            // fields.
                            cycleSerialNo = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x0B:
                            cycleTagTotalCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x0C:
                            tagIndex = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        // Types 0x20 to 0x3F fill Ant1 to Ant32 in order, each with a 32-bit
                        // count.
                        case 0x20:
                            // Each antenna case reads exactly 32 bits; changing one width would
                            // shift every field after it in the report.
                            ant1 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x21:
                            ant2 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x22:
                            ant3 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x23:
                            ant4 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x24:
                            ant5 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x25:
                            ant6 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x26:
                            ant7 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x27:
                            ant8 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x28:
                            ant9 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x29:
                            ant10 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2A:
                            ant11 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2B:
                            ant12 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2C:
                            ant13 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2D:
                            ant14 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2E:
                            ant15 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x2F:
                            ant16 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x30:
                            ant17 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x31:
                            ant18 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x32:
                            ant19 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x33:
                            ant20 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x34:
                            ant21 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x35:
                            ant22 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x36:
                            ant23 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x37:
                            ant24 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x38:
                            ant25 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x39:
                            ant26 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3A:
                            ant27 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3B:
                            ant28 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3C:
                            ant29 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3D:
                            ant30 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3E:
                            ant31 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x3F:
                            // 0x3F is 63, and 63 minus 0x1F (31) is 32, the last antenna slot.
                            ant32 = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0xFF:
                            // 0xFF carries a 32-bit value for TagReadCountByCycle.
                            tagReadCountByCycle = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                            break;
                        case 0x0D:
                            // Types 0x0D to 0x1F read no value: only their type byte is consumed,
                            // so the byte after it is taken as the next type.
                            break;
                        case 0x0E:
                            break;
                        case 0x0F:
                            break;
                        case 0x10:
                            break;
                        case 0x11:
                            break;
                        case 0x12:
                            break;
                        case 0x13:
                            break;
                        case 0x14:
                            break;
                        case 0x15:
                            break;
                        case 0x16:
                            break;
                        case 0x17:
                            break;
                        case 0x18:
                            break;
                        case 0x19:
                            break;
                        case 0x1A:
                            break;
                        case 0x1B:
                            break;
                        case 0x1C:
                            break;
                        case 0x1D:
                            break;
                        case 0x1E:
                            break;
                        case 0x1F:
                            // Types with no case, 0x00 and 0x40 to 0xFE, leave the switch the same
                            // way after consuming only the type byte.
                            break;
                    }

                }
            }
        }
    }
}
