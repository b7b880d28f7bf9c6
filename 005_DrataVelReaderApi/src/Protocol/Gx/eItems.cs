/*
 * Declares int-backed enumerations in the Protocol.Gx namespace whose explicit values are numeric
 * codes. They cover command identifiers for the app, base, hub and test groups and log identifiers
 * for app, base and test events. Others cover parameter choices such as write and filter areas,
 * lock and inventory modes, frequency ranges, baud rates, encodings and connection kinds. No type
 * here holds state or runs code. Similar concepts are numbered differently in different enums, so
 * a value cannot be carried from one enum to another by casting its number.
 */
using System;
using System.Text;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Codes rise from 0x00 to 0x57 with unassigned gaps (0x1A, 0x2E to 0x30, 0x39 to 0x3C), then
    /// jump to 0x80 and 0x81. Casting an unlisted number such as 0x1A still produces an eAppMid,
    /// but it has no name and Enum.IsDefined reports false.
    /// </summary>
    public enum eAppMid : int
    {
        GetReaderInfo   = 0x00,
        GetBaseVersion  = 0x01,
        SetSerialParam  = 0x02,
        GetSerialParam  = 0x03,
        SetEthernetIP   = 0x04,
        GetEthernetIP   = 0x05,
        GetEthernetMac  = 0x06,
        SetTcpMode      = 0x07,
        GetTcpMode      = 0x08,
        SetGpo          = 0x09,
        GetGpiState     = 0x0A,
        SetGpiTrigger   = 0x0B,
        GetGpiTrigger   = 0x0C,
        SetWiegand      = 0x0D,
        GetWiegand      = 0x0E,
        Reset           = 0x0F,
        SetReaderTime   = 0x10,
        GetReaderTime   = 0x11,
        Heartbeat       = 0x12,
        SetReaderMac    = 0x13,
        RestoreDefault  = 0x14,
        SetRs485        = 0x15,
        GetRs485        = 0x16,
        SetResume       = 0x17,
        GetResume       = 0x18,
        TcpHighSpeed    = 0x19,

        GetCache        = 0x1B,
        ClearCache      = 0x1C,
        AckCache        = 0x1D,

        SetBeepOnOff    = 0x1E,
        SetBeep         = 0x1F,

        GetWhiteList    = 0x20,
        SetWhiteList    = 0x21,
        DelWhiteList    = 0x22,
        SetAlarmPerform = 0x23,
        GetAlarmPerform = 0x24,
        SetWhiteListOnOff = 0x25,
        GetWhiteListOnOff = 0x26,
        SetUdpReport    = 0x27,
        GetUdpReport    = 0x28,
        SetHttpReport   = 0x29,
        GetHttpReport   = 0x2A,
        UsbKeyboard     = 0x2B,
        SetEthernetIPv6 = 0x2C,
        GetEthernetIPv6 = 0x2D,
        SetWifiHotspotSearch = 0x31,
        GetWifiHotspotSearch = 0x32,
        SetWifiHotspot  = 0x33,
        GetWifiConnectStatus = 0x34,
        SetWifiIp       = 0x35,
        GetWifiIp       = 0x36,
        SetWifiOnOff    = 0x37,
        GetWifiOnOff    = 0x38,
        SetHostName     = 0x3D,
        GetHostName     = 0x3E,
        SetEas          = 0x3F,
        GetEas          = 0x40,
        SetEasCus       = 0x41,
        GetEasCus       = 0x42,
        SetSfFork       = 0x43,
        GetSfFork       = 0x44,
        SetDWChannelGuard = 0x45,
        GetDWChannelGuard = 0x46,
        SetZenrivanTcpPlc    = 0x47,
        GetZenrivanTcpPlc    = 0x48,
        NxpAntennaLed   = 0x49,
        WifiRoamingDetection = 0x4A,
        WatchDog        = 0x4B,
        Gps             = 0x4C,
        GetGpsItem      = 0x4D,
        Net4G           = 0x4E,
        GetIoKey        = 0x4F,
        Get4GIp         = 0x50,
        GetInternetState= 0x51,
        InternetTop     = 0x52,
        TELTEVANChannelGuardOnOff = 0x53,
        HttpUpgrade     = 0x54,
        SetJszy         = 0x55,
        GetJszy         = 0x56,
        GetLaxcenAirport = 0x57,
        SetFentavexLock  = 0x80,
        GetFentavexLock  = 0x81,
    }

    /// <summary>
    /// Declaration order is not numeric order: SuperRW (0x1A) and EraseEpc (0x1B) follow codes up
    /// to 0x14. The codes for each tag type share a high nibble: 0x1_ for EPC, 0x4_ for 6b, 0x5_
    /// for Gb and 0x6_ for GJb.
    /// </summary>
    public enum eBaseMid : int
    {
        GetCapabilities   = 0x00,

        SetPower          = 0x01,
        GetPower          = 0x02,

        SetFreqRange      = 0x03,
        GetFreqRange      = 0x04,
        SetFrequency      = 0x05,
        GetFrequency      = 0x06,

        SetAntennaHub     = 0x07,
        GetAntennaHub     = 0x08,

        SetTagLog         = 0x09,
        GetTagLog         = 0x0A,

        SetBaseband       = 0x0B,
        GetBaseband       = 0x0C,

        SetAutoDormancy   = 0x0D,
        GetAutoDormancy   = 0x0E,

        LogOnOff          = 0x0F,

        InventoryEpc      = 0x10,
        WriteEpc          = 0x11,
        LockEpc           = 0x12,
        DestroyEpc        = 0x13,
        EraseEpc          = 0x1B,
        MonzaQT           = 0x14,
        SuperRW           = 0x1A,

        Inventory6b       = 0x40,
        Write6b           = 0x41,
        Lock6b            = 0x42,
        Lock6bGet         = 0x43,

        InventoryGb       = 0x50,
        WriteGb           = 0x51,
        LockGb            = 0x52,
        DestroyGb         = 0x53,

        InventoryGJb      = 0x60,
        WriteGJb          = 0x61,
        LockGJb           = 0x62,
        DestroyGJb        = 0x63,

        InventoryHybrid   = 0xA0,

        SetResidenceTime  = 0xE0,
        GetResidenceTime  = 0xE1,

        SetGbBaseband     = 0xE2,
        GetGbBaseband     = 0xE3,

        SetGjbBaseband    = 0xE4,
        GetGjbBaseband    = 0xE5,

        /// <summary>
        /// Stop takes 0xFF, the largest one-byte value, well apart from every other code here.
        /// </summary>
        Stop            = 0xFF,
    }

    public enum eAppLogMid : int
    {
        GpiStart = 0x00,
        GpiEnd = 0x01,
        IoKey = 0x11,
    }

    /// <summary>
    /// Each read code is followed by its end code one higher, for example Gb 0x30 then GbOver 0x31.
    /// The 6b names start with an underscore because a C# identifier cannot begin with a digit.
    /// </summary>
    public enum eBaseLogMid : int
    {
        Epc = 0x00,
        EpcOver = 0x01,
        AntChange = 0x02,
        AntStatus = 0x03,
        McuTemperature = 0x04,
        _6b = 0x20,
        _6bOver = 0x21,
        Gb = 0x30,
        GbOver = 0x31,
        GJb = 0x40,
        GJbOver = 0x41,
    }

    /// <summary>
    /// Gb areas use multiples of 0x10, while the GJb areas below use 0x01 to 0x03 in yet another
    /// order than eEpcWriteArea. Casting between them picks the wrong area or none:
    /// eGbWriteArea.Epc is 0x10, which matches no eGJbWriteArea member.
    /// </summary>
    public enum eGbWriteArea : int
    {
        Reserved = 0x20,
        Epc = 0x10,
        Userdata = 0x30,
    }

    public enum eGJbWriteArea : int
    {
        Reserved = 0x02,
        Epc = 0x01,
        Userdata = 0x03,
    }

    public enum eUpgradeMid : int
    {
        App = 0,
        Baseband = 1,
    }

    public enum eRfidProtocol : int
    {
        ISO18000_6c = 0x00,
        ISO18000_6b = 0x01,
        GBT_29768_2013 = 0x02,
        GJB_7383_1_2011 = 0x03,
    }

    public enum eFrequencyRange : int
    {
        Gb920_925        = 0x00,
        Gb840_845        = 0x01,
        Gb840_845_920_925= 0x02,
        FCC902_928       = 0x03,
        ETSI866_868      = 0x04,
        JP916_8_920_4    = 0x05,
        TW922_25_927_75  = 0x06,
        ID923_125_925_125= 0x07,
        RUS866_6_867_4   = 0x08,
        TEST802_75_998_75= 0x09,
        JPLBT_916_8_920_8 = 0x0A,
    }

    /// <summary>
    /// TID is 0x02 here but 0x00 in both the Gb and GJb filter enums, and there is no Reserved
    /// member. EPC is 0x01 here and in the GJb form but 0x10 in the Gb form.
    /// </summary>
    public enum eParamFilterArea : int
    {
        EPC = 0x01,
        TID = 0x02,
        Userdata = 0x03,
    }

    public enum eInventoryMode : int
    {
        Single = 0,
        Inventory = 1,
    }

    public enum eLockMode : int
    {
        Unlock = 0,
        Lock = 1,
        PermanentUnlock = 2,
        PermanentLock = 3,
    }

    public enum eEpcWriteArea : int
    {
        Reserved = 0,
        Epc = 1,
        Tid = 2,
        Userdata = 3,
    }

    public enum e6bReadMode : int
    {
        Tid = 0,
        TidAndUserdata = 1,
        Userdata = 2,
    }

    public enum eParamTidMode : int
    {
        Auto = 0,
        Fixed = 1,
    }

    public enum eParamGbFilterArea : int
    {
        EPC = 0x10,
        TID = 0x00,
        Reserved = 0x20,
        Userdata = 0x30,
    }

    public enum eParamGJbFilterArea : int
    {
        EPC      = 0x01,
        TID      = 0x00,
        Reserved = 0x02,
        Userdata = 0x03,
    }

    /// <summary>
    /// The underlying values are indexes 0 to 4, not bit rates. (int)eBaudrate.bps115200 is 2, so
    /// code that needs the rate itself must map the member rather than cast it.
    /// </summary>
    public enum eBaudrate : int
    {
        bps9600   = 0,
        bps19200  = 1,
        bps115200 = 2,
        bps230400 = 3,
        bps460800 = 4,
    }

    public enum eEncoding : int
    {
        Hex = 0,
        Ascii = 1,
        Gbk = 2,
        Utf8 = 3,
    }

    /// <summary>
    /// Unkonw sits at 0xFF, outside the 0 to 4 range of the named connection kinds, so a range
    /// check up to TcpServer excludes it.
    /// </summary>
    public enum eConnectType : int
    {
        Rs232 = 0,
        Rs485 = 1,
        TcpClient = 2,
        UsbHid = 3, 
        TcpServer = 4,        
        Unkonw = 0xFF,
    }

    public enum eHubMid : int
    {
        GetSerialParam = 0x01,
        SetSerialParam = 0x02,
        GetVersion = 0x03,
        ChangeIndex = 0x04,
    }

    /// <summary>
    /// The GJb test commands fill 0x20 to 0x2F contiguously, while the other test codes occupy 0x00
    /// to 0x0A and 0x10 to 0x18, with a gap between.
    /// </summary>
    public enum eTestMid : int
    {
        CarrierWave = 0x00,
        DCbias = 0x01,
        DCbiasGet = 0x02,
        PowerCalibration = 0x03,
        PowerCalibrationGet = 0x04,
        VSWRcheck = 0x05,
        DCbiasAuto = 0x06,
        RssiDetection = 0x07,
        RssiCalibrationSet = 0x08,
        RssiCalibrationGet = 0x09,        
        RssiDetectionAuto = 0x0A,
        SerialNoSet = 0x10,
        WorkingModeSet = 0x11,
        WorkingModeGet = 0x12,
        SetEpcEncryParam = 0x13,
        GetEpcEncryParam = 0x14,
        R2000RegisterRW = 0x15,
        R2000Gain = 0x16,
        SJCCapacity = 0x17,
        AntAutoPointSearch = 0x18,
        GjbNAK            = 0x20,
        GjbREFRESHRN      = 0x21,
        GjbGETRN          = 0x22,
        GjbACCESS         = 0x23,
        GjbREAD           = 0x24,
        GjbWRITE          = 0x25,
        GjbERASE          = 0x26,
        GjbLOCK           = 0x27,
        GjbKILL           = 0x28,
        GjbDIVIDE         = 0x29,
        GjbDISPERSE       = 0x2A,
        GjbSHRINK         = 0x2B,
        GjbSORT           = 0x2C,
        GjbQuery          = 0x2D,
        GjbQueryRep       = 0x2E,
        GjbACK            = 0x2F,
    }

    public enum eTestLogMid : int
    {
        Rssi   = 0x00,
        RssiOver = 0x01,
    }

    /// <summary>
    /// OK is 0, so a default-initialized field of this enum reads as OK.
    /// </summary>
    public enum eConnectionAttemptEventStatusType : int
    {
        OK = 0,
        Timeout = 1,
        NoResponse = 2,
    }
}
