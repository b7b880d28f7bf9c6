namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Type ids of the optional fields that follow the antenna byte in a tag log (LogBaseEpcInfo,
    /// LogBaseGbInfo). 1 to 7 match the ids the group report uses for the same fields; 33, 35
    /// and 49 are handled by number in LogBaseEpcInfo, so none of these take them.
    /// </summary>
    public enum ParamEpcEx : byte
    {
        RSSI = 0x01,
        RESULT = 0x02,
        TID = 0x03,
        USER = 0x04,
        RESERVED = 0x05,
        GPS_TAGTIME = 0x06,
        BRANCH_ID = 0x07,
        RFID_RF_CHID_NUM = 0x08,
        PHASE = 0x09,
        EPC_BLOCK = 0x0A,
        MON_DATA = 0x0B,
        INVENTORY_RSP_CHALLENGE = 0x0C,
        INVENTORY_RSP_TAG_INFORMATION = 0x0D,
        CTESIUS_LTU27 = 0x0E,
        CTESIUS_LTU31 = 0x0F,
        QUANRAY_T = 0x10,
        RFID_RSSI = 0x11,
        EPC_CRC = 0x12,
        SERIAL_NUMBER = 0x13,
        ZENRIVAN_DIRECTIONCODE = 0x14,
        GPI_STATE = 0x15,
        AST010 = 0x16,
        SCR409 = 0x17,
        DESKTOP_LABEL_STATE = 0x18,
    }
}
