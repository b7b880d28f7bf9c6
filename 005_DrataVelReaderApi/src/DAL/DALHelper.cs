/*
 * Declares callback signatures for reader events. Most come in pairs: one form takes a raw
 * Protocol.Gx log message, the other an Encaped wrapper type from this namespace. The events
 * covered are tag reads with their end notices for EPC, 6b, Gb and GJb, GPI start and end, IO
 * keys, MCU temperature, antenna status, RSSI logs, cache end, client connection, TCP
 * disconnection, UDP multicast and USB HID removal.
 */
namespace DrataVel.Reader.Api.DAL
{
    public delegate void delegateAntStatus(Protocol.Gx.LogBaseAntStatus msg);
    /// <summary>
    /// This form takes no arguments, unlike delegateEncapedCacheOver, so a handler cannot tell from
    /// its parameters which reader finished.
    /// </summary>
    public delegate void delegateCacheOver();
    /// <summary>
    /// Encaped forms take wrapper types instead of the Protocol.Gx message their plain counterparts
    /// take, so a handler written for one form cannot be attached to the other.
    /// </summary>
    public delegate void delegateEncapedAntStatus(EncapedLogBaseAntStatus msg);
    public delegate void delegateEncapedCacheOver(string readerName);
    public delegate void delegateEncapedGpiOver(EncapedLogBaseGpiOver msg);
    public delegate void delegateEncapedGpiStart(EncapedLogBaseGpiStart msg);
    public delegate void delegateEncapedIoKey(EncapedLogIoKey msg);
    public delegate void delegateEncapedMcuTemperature(EncapedLogBaseMcuTemperature msg);
    public delegate void delegateEncapedRssiLog(EncapedLogTestRssiLog msg);
    public delegate void delegateEncapedRssiOver(EncapedLogTestRssiOver msg);
    public delegate void delegateEncapedTag6bLog(EncapedLogBase6bInfo msg);
    public delegate void delegateEncapedTag6bOver(EncapedLogBase6bOver msg);
    public delegate void delegateEncapedTagEpcLog(EncapedLogBaseEpcInfo msg);
    public delegate void delegateEncapedTagEpcOver(EncapedLogBaseEpcOver msg);
    public delegate void delegateEncapedTagGJbLog(EncapedLogBaseGJbInfo msg);
    public delegate void delegateEncapedTagGJbOver(EncapedLogBaseGJbOver msg);
    public delegate void delegateEncapedTagGbLog(EncapedLogBaseGbInfo msg);
    public delegate void delegateEncapedTagGbOver(EncapedLogBaseGbOver msg);
    /// <summary>
    /// This one passes the GClient value itself, while the disconnection and HID-removal callbacks
    /// pass only a string.
    /// </summary>
    public delegate void delegateGClientConnected(GClient client);
    public delegate void delegateGpiOver(Protocol.Gx.LogBaseGpiOver msg);
    public delegate void delegateGpiStart(Protocol.Gx.LogBaseGpiStart msg);
    public delegate void delegateIoKey(Protocol.Gx.LogAppIoKey msg);
    public delegate void delegateMcuTemperature(Protocol.Gx.LogBaseMcuTemperature msg);
    /// <summary>
    /// The RSSI pair takes LogTest types, not the LogBase types the tag callbacks use.
    /// </summary>
    public delegate void delegateRssiLog(Protocol.Gx.LogTestRssiDetection msg);
    public delegate void delegateRssiOver(Protocol.Gx.LogTestRssiOver msg);
    public delegate void delegateTag6bLog(Protocol.Gx.LogBase6bInfo msg);
    public delegate void delegateTag6bOver(Protocol.Gx.LogBase6bOver msg);
    public delegate void delegateTagEpcLog(Protocol.Gx.LogBaseEpcInfo msg);
    public delegate void delegateTagEpcOver(Protocol.Gx.LogBaseEpcOver msg);
    public delegate void delegateTagGJbLog(Protocol.Gx.LogBaseGJbInfo msg);
    public delegate void delegateTagGJbOver(Protocol.Gx.LogBaseGJbOver msg);
    public delegate void delegateTagGbLog(Protocol.Gx.LogBaseGbInfo msg);
    public delegate void delegateTagGbOver(Protocol.Gx.LogBaseGbOver msg);
    public delegate void delegateTcpDisconnected(string readerName);
    public delegate void delegateUdpMulticast(Entity.GMulticast msg);
    public delegate void delegateUsbHidRemoved(string hidGuid);
}
