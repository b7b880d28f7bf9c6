namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Message ids of the base (RFID) commands that set msgId through this name; the values are
    /// those of eBaseMid.
    /// </summary>
    public enum MSG_ID : byte
    {
        MSG_ID_SET_POWER = (byte)eBaseMid.SetPower,
        MSG_ID_WRITE_EPC = (byte)eBaseMid.WriteEpc,
        MSG_ID_SUPER_READ_WRITE = (byte)eBaseMid.SuperRW,
        MSG_ID_WRITE_6B = (byte)eBaseMid.Write6b,
        MSG_ID_WRITE_GB = (byte)eBaseMid.WriteGb,
        MSG_ID_SET_RESIDENCE_TIME = (byte)eBaseMid.SetResidenceTime,
    }
}
