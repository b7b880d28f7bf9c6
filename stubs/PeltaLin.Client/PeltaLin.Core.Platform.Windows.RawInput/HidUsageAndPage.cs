// Stand-in for the POS client (PosTouch): the HID devices that raw input can be registered for.
namespace PeltaLin.Core.Platform.Windows.RawInput
{
    public enum HidUsageAndPage
    {
        /// <summary>Generic desktop page (1), keyboard usage (6).</summary>
        Keyboard = 0x00010006
    }
}
