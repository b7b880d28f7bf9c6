/*
 * Holds one tag read result built from a 6c, 6b or gb log record, together with per-antenna read
 * counts used to find the antenna that saw the tag most. A constructor copies the record's fields
 * and gives the reporting antenna a count of 1 through InitAntId. Later sightings of the same tag
 * call PlusAntId to raise that antenna's count, and MakeMaxAnt scans antennas 1 to MAX_ANT_COUNT
 * through AntCountByIndex to pick the busiest. Only antennas 1 to 16 are reachable through these
 * three methods; the fields for 17 to 32 change only through their properties.
 */
using System;
using System.Text;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Plus.Entity
{
    /// <summary>
    /// 数据行
    /// </summary>
    public class DataRow
    {
        #region 自定义属性
        private string readerName;
        /// <summary>
        /// Keyed on the raw epc string, not on the decoded Epc getter, so it stays the same
        /// whatever Encode is; it is null for rows built from a 6b record.
        /// </summary>
        public string PrimaryKey { get { return epc; } }
        public string ReaderName { get { return readerName; } set { readerName = value; } }
        // 读卡器协议 6b 6c
        private string type;
        public string Type { get { return type; } set { type = value; } }
        private string epc;
        private System.Byte[] bepc;
        private string tid;
        private string userdata;
        private System.Byte[] buserdata;
        private string reserved;
        private System.Byte[] breserved;

        /// <summary>
        /// Returns the raw epc string for any Encode value other than Ascii, Gbk or Utf8. Those
        /// three decode the byte form bepc instead, which only the 6c and gb constructors fill.
        /// </summary>
        public string Epc
        {
            get {
                System.String strEpc = epc;
                switch (this.encode)
                {
                    case TagEncodeMode.Ascii:
                        strEpc = System.Text.Encoding.ASCII.GetString(this.bepc);
                        break;
                    case TagEncodeMode.Gbk:
                        // GetEncoding looks up the GBK code page by name. On .NET Core and later
                        // this needs a code-pages encoding provider registered, or the lookup
                        // throws.
                        strEpc = System.Text.Encoding.GetEncoding("GBK").GetString(this.bepc);
                        break;
                    case TagEncodeMode.Utf8:
                        strEpc = System.Text.Encoding.UTF8.GetString(this.bepc);
                        break;
                }
                return strEpc;
            } 
            // The setter changes only the string form. bepc keeps the bytes from the constructor,
            // and the decoding cases still read those.
            set { epc = value; } }
        public string Tid { get { return tid; } set { tid = value; } }
        public string Userdata { get { return userdata; } set { userdata = value; } }

        public string Reserved { get { return reserved; } set { reserved = value; } }
        public System.Byte[] Breserved { get { return breserved; } set { breserved = value; } }
        
       

        private System.Byte antId;
        public System.Byte AntId { get { return antId; } set { antId = value; } }

        /// <summary>
        /// Starts at 1, and nothing in this class changes it.
        /// </summary>
        private long allAnt = 1;
        public long AllAnt { get { return allAnt; } set { allAnt = value; } }

        /// <summary>
        /// Read counts per antenna, indexed by antenna number; 0 means that antenna has not
        /// reported the tag.
        /// </summary>
        private long ant1;
        private long ant2;
        private long ant3;
        private long ant4;
        private long ant5;
        private long ant6;
        private long ant7;
        private long ant8;
        private long ant9;
        private long ant10;
        private long ant11;
        private long ant12;
        private long ant13;
        private long ant14;
        private long ant15;
        private long ant16;
        private long ant17;
        private long ant18;
        private long ant19;
        private long ant20;
        private long ant21;
        private long ant22;
        private long ant23;
        private long ant24;
        private long ant25;
        private long ant26;
        private long ant27;
        private long ant28;
        private long ant29;
        private long ant30;
        private long ant31;
        private long ant32;

        public long Ant1 { get { return ant1; } set { ant1 = value; } }
        public long Ant2 { get { return ant2; } set { ant2 = value; } }
        public long Ant3 { get { return ant3; } set { ant3 = value; } }
        public long Ant4 { get { return ant4; } set { ant4 = value; } }
        public long Ant5 { get { return ant5; } set { ant5 = value; } }
        public long Ant6 { get { return ant6; } set { ant6 = value; } }
        public long Ant7 { get { return ant7; } set { ant7 = value; } }
        public long Ant8 { get { return ant8; } set { ant8 = value; } }
        public long Ant9 { get { return ant9; } set { ant9 = value; } }
        public long Ant10 { get { return ant10; } set { ant10 = value; } }
        public long Ant11 { get { return ant11; } set { ant11 = value; } }
        public long Ant12 { get { return ant12; } set { ant12 = value; } }
        public long Ant13 { get { return ant13; } set { ant13 = value; } }
        public long Ant14 { get { return ant14; } set { ant14 = value; } }
        public long Ant15 { get { return ant15; } set { ant15 = value; } }
        public long Ant16 { get { return ant16; } set { ant16 = value; } }
        public long Ant17 { get { return ant17; } set { ant17 = value; } }
        public long Ant18 { get { return ant18; } set { ant18 = value; } }
        public long Ant19 { get { return ant19; } set { ant19 = value; } }
        public long Ant20 { get { return ant20; } set { ant20 = value; } }
        public long Ant21 { get { return ant21; } set { ant21 = value; } }
        public long Ant22 { get { return ant22; } set { ant22 = value; } }
        public long Ant23 { get { return ant23; } set { ant23 = value; } }
        public long Ant24 { get { return ant24; } set { ant24 = value; } }
        public long Ant25 { get { return ant25; } set { ant25 = value; } }
        public long Ant26 { get { return ant26; } set { ant26 = value; } }
        public long Ant27 { get { return ant27; } set { ant27 = value; } }
        public long Ant28 { get { return ant28; } set { ant28 = value; } }
        public long Ant29 { get { return ant29; } set { ant29 = value; } }
        public long Ant30 { get { return ant30; } set { ant30 = value; } }
        public long Ant31 { get { return ant31; } set { ant31 = value; } }
        public long Ant32 { get { return ant32; } set { ant32 = value; } }

        private System.Byte rssi;
        public System.Byte Rssi { get { return rssi; } set { rssi = value; } }

        private System.UInt32 frequency;
        public System.UInt32 Frequency { get { return frequency; } set { frequency = value; } }


        private System.UInt32 phase;
        public System.UInt32 Phase { get { return phase; } set { phase = value; } }

        /// <summary>
        /// The constructors leave both times at DateTime's default; InventoryClientManager sets
        /// FristTime when it first stores the row.
        /// </summary>
        private System.DateTime fristTime;
        public System.DateTime FristTime { get { return fristTime; } set { fristTime = value; } }
        private System.DateTime lastTime;
        public System.DateTime LastTime { get { return lastTime; } set { lastTime = value; } }


        // 湿度
        private System.String humidity;
        /// <summary>
        /// No constructor sets humidity; it is filled only through the property.
        /// </summary>
        public System.String Humidity { get { return humidity; } set { humidity = value; } }

        // 编码方式
        private TagEncodeMode encode;
        /// <summary>
        /// Defaults to TagEncodeMode's zero value. The Epc getter consults it on every read, so
        /// changing it changes what Epc returns for an existing row.
        /// </summary>
        public TagEncodeMode Encode { get { return encode; } set { encode = value; } }
        #endregion

        /// <summary>
        /// Public and writable. MakeMaxAnt scans antennas 1 through this value, and values above 16
        /// add nothing because AntCountByIndex returns 0 past 16.
        /// </summary>
        public static int MAX_ANT_COUNT = 16;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataRow()
        {
        }

        /// <summary>
        /// 初始化--6c
        /// </summary>
        public DataRow(string readerName, LogBaseEpcInfo tag)
            : this()
        {
            // 6c rows copy every field of the record, including reserved memory, frequency and
            // phase.
            this.readerName = readerName;
            this.type = "6c";
            this.epc = tag.Epc;
            this.bepc = tag.BEpc;
            this.tid = tag.Tid;
            this.userdata = tag.Userdata;
            this.buserdata = tag.BUser;
            this.reserved = tag.Reserved;
            this.antId = tag.AntId;
            this.breserved = tag.BRes;
            this.rssi = tag.Rssi;
            this.frequency = tag.FrequencyPoint;
            this.phase = tag.Phase;
            // Gives the reporting antenna a starting count of 1.
            this.InitAntId(tag.AntId);
        }


        /// <summary>
        /// 初始化6b
        /// </summary>
        public DataRow(string readerName, LogBase6bInfo tag)
            : this()
        {
            // 6b records carry no EPC, so epc, bepc and PrimaryKey stay null.
            this.readerName = readerName;
            this.type = "6b";
            this.tid = tag.Tid;
            this.userdata = tag.Userdata;
            this.buserdata = tag.BUser;
            this.antId = tag.AntId;
            this.rssi = tag.Rssi;
            this.InitAntId(tag.AntId);
        }


        /// <summary>
        /// 初始化 gb
        /// </summary>
        public DataRow(string readerName, LogBaseGbInfo tag)
            : this()
        {
            // gb rows copy EPC, TID and user data but leave reserved, frequency and phase at their
            // defaults.
            this.readerName = readerName;
            this.type = "gb";
            this.epc = tag.Epc;
            this.bepc = tag.BEpc;
            this.userdata = tag.Userdata;
            this.buserdata = tag.BUser;
            this.tid = tag.Tid;
            this.antId = tag.AntId;
            this.rssi = tag.Rssi;
            this.InitAntId(tag.AntId);
        }

        /// <summary>
        /// Sets the count rather than adding to it, so it only suits a fresh row. An antenna number
        /// outside 1 to 16 marks nothing and leaves all counts at 0.
        /// </summary>
        private void InitAntId(int antNo)
        {
            switch (antNo)
            {
                case 0x01:
                    this.ant1 = 1;
                    break;
                case 0x02:
                    this.ant2 = 1;
                    break;
                case 0x03:
                    this.ant3 = 1;
                    break;
                case 0x04:
                    this.ant4 = 1;
                    break;
                case 0x05:
                    this.ant5 = 1;
                    break;
                case 0x06:
                    this.ant6 = 1;
                    break;
                case 0x07:
                    this.ant7 = 1;
                    break;
                case 0x08:
                    this.ant8 = 1;
                    break;
                case 0x09:
                    this.ant9 = 1;
                    break;
                case 0x0A:
                    this.ant10 = 1;
                    break;
                case 0x0B:
                    this.ant11 = 1;
                    break;
                case 0x0C:
                    this.ant12 = 1;
                    break;
                case 0x0D:
                    this.ant13 = 1;
                    break;
                case 0x0E:
                    this.ant14 = 1;
                    break;
                case 0x0F:
                    this.ant15 = 1;
                    break;
                case 0x10:
                    this.ant16 = 1;
                    break;
            }
        }

        /// <summary>
        /// Returns 0 for any number outside 1 to 16, which lets MakeMaxAnt loop up to MAX_ANT_COUNT
        /// without a range check.
        /// </summary>
        private long AntCountByIndex(int antNo)
        {
            switch (antNo)
            {
                case 0x01:
                    return this.ant1;
                case 0x02:
                    return this.ant2;
                case 0x03:
                    return this.ant3;
                case 0x04:
                    return this.ant4;
                case 0x05:
                    return this.ant5;
                case 0x06:
                    return this.ant6;
                case 0x07:
                    return this.ant7;
                case 0x08:
                    return this.ant8;
                case 0x09:
                    return this.ant9;
                case 0x0A:
                    return this.ant10;
                case 0x0B:
                    return this.ant11;
                case 0x0C:
                    return this.ant12;
                case 0x0D:
                    return this.ant13;
                case 0x0E:
                    return this.ant14;
                case 0x0F:
                    return this.ant15;
                case 0x10:
                    return this.ant16;
            }
            return 0;
        }

        /// <summary>
        /// Adds one read to the given antenna and ignores numbers outside 1 to 16.
        /// InventoryClientManager calls this for every repeat sighting of a tag.
        /// </summary>
        public void PlusAntId(int antNo)
        {
            switch (antNo)
            {
                case 0x01:
                    this.ant1++;
                    break;
                case 0x02:
                    this.ant2++;
                    break;
                case 0x03:
                    this.ant3++;
                    break;
                case 0x04:
                    this.ant4++;
                    break;
                case 0x05:
                    this.ant5++;
                    break;
                case 0x06:
                    this.ant6++;
                    break;
                case 0x07:
                    this.ant7++;
                    break;
                case 0x08:
                    this.ant8++;
                    break;
                case 0x09:
                    this.ant9++;
                    break;
                case 0x0A:
                    this.ant10++;
                    break;
                case 0x0B:
                    this.ant11++;
                    break;
                case 0x0C:
                    this.ant12++;
                    break;
                case 0x0D:
                    this.ant13++;
                    break;
                case 0x0E:
                    this.ant14++;
                    break;
                case 0x0F:
                    this.ant15++;
                    break;
                case 0x10:
                    this.ant16++;
                    break;
            }
        }

        /// <summary>
        /// Returns the antenna with the highest count as a two-digit string, or "00" when no
        /// antenna from 1 to MAX_ANT_COUNT has a count above 0.
        /// </summary>
        public String MakeMaxAnt()
        {
            string str = "";
            long maxId = 0;
            long maxCount = 0;
            long tempCount = 0;
            // Starts at 1 because antenna numbers are 1-based; there is no counter for 0.
            for (int i = 1; i <= MAX_ANT_COUNT; i++)
            {
                tempCount = AntCountByIndex(i);
                if (tempCount > 0)
                {
                    str = str + i.ToString() + "-" + tempCount.ToString() + ",";
                    // Using >= sends ties to the higher antenna number. With ant1 = 3, ant2 = 5
                    // and ant4 = 5, the loop ends on antenna 4 and returns "04".
                    if (tempCount >= maxCount)
                    {
                        maxCount = tempCount;
                        maxId = i;
                    }
                }
            }
            // PadLeft only pads single digits, so antenna 7 gives "07" and antenna 16 stays "16".
            return maxId.ToString().PadLeft(2, '0'); ;
        }
    }
}
