namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Message ids of the base (RFID) commands that set msgId through this name; the values are
    /// those of eBaseMid.
    /// </summary>
    public enum MessageTypeID : byte
    {
        MID_Epc6CInventory = (byte)eBaseMid.InventoryEpc,
        MID_Epc6CDestoryTag = (byte)eBaseMid.DestroyEpc,
        MID_Iso180006BInventory = (byte)eBaseMid.Inventory6b,
        MID_Gb2760DestoryEpcTag = (byte)eBaseMid.DestroyGb,
    }
}
