// Stand-in for the POS client's WPF kit: the on-screen keyboard (the system's osk).
using System.Diagnostics;

namespace PeltaLin.UIKit.Controls
{
    public static class ScreenKeyboard
    {
        private static Process process;

        public static bool IsRunning
        {
            get { return process != null && !process.HasExited; }
        }

        public static void Show()
        {
            if (!IsRunning)
            {
                process = Process.Start("osk.exe");
            }
        }

        public static void Close()
        {
            if (IsRunning)
            {
                process.Kill();
            }
            process = null;
        }
    }
}
