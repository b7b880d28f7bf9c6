namespace DrataVel.Reader.Api.Protocol.GxHub
{
    /// <summary>
    /// Protocol type byte (byte 1 of a frame) of frames for an antenna hub, which are parsed as
    /// HubMessage (see HubMsgType.pType); reader frames carry 0x00.
    /// </summary>
    public enum eTypeMark : byte
    {
        HubManage = 0x0F,
    }
}
