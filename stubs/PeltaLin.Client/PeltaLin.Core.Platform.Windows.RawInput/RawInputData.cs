// Stand-in for the POS client (PosTouch): its reader of WM_INPUT keyboard data. The client tells the keystrokes of a keyboard-wedge
// card reader from the keyboard's; the stand-in leaves them alone, so the reader's keystrokes reach the
// focused box as ordinary typing.
using System;

namespace PeltaLin.Core.Platform.Windows.RawInput
{
    public class RawInputData
    {
        public const int WM_INPUT = 0x00FF;

        public static RawInputData Current { get; } = new RawInputData();

        /// <summary>Whether WM_INPUT data is taken in at all (only while a card box has the focus).</summary>
        public bool EnableGetRawInputData { get; set; }

        /// <summary>The WM_INPUT messages taken in since the start.</summary>
        public int MessageCount { get; private set; }

        public void ProcessRawInputData(int msg, IntPtr lParam, object target)
        {
            if (msg == WM_INPUT && EnableGetRawInputData)
            {
                MessageCount++;
            }
        }
    }
}
