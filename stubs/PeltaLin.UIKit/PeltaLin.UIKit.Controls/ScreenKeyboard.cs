// Stand-in for the POS client's WPF kit: the on-screen keyboard (plain: the system's on-screen keyboard program,
// "osk"; IsRunning while the program started here runs).
using System;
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
            if (IsRunning)
            {
                return;
            }
            try
            {
                process = Process.Start(new ProcessStartInfo("osk") { UseShellExecute = true });
            }
            catch (Exception)
            {
                process = null;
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
