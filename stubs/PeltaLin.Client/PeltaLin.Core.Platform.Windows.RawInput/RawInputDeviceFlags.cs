// Stand-in for the POS client (PosTouch): the flags of a raw input registration (RIDEV_*).
namespace PeltaLin.Core.Platform.Windows.RawInput
{
    public enum RawInputDeviceFlags
    {
        None = 0,
        Remove = 0x00000001,
        InputSink = 0x00000100
    }
}
