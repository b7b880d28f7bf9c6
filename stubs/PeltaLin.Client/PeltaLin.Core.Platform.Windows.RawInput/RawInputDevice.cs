// Stand-in for the POS client (PosTouch): its wrapper of user32 RegisterRawInputDevices, which makes a window receive WM_INPUT from
// a device (here a keyboard-wedge card reader). Windows only.
using System;
using System.Runtime.InteropServices;

namespace PeltaLin.Core.Platform.Windows.RawInput
{
    public static class RawInputDevice
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTDEVICE
        {
            public ushort UsagePage;
            public ushort Usage;
            public int Flags;
            public IntPtr Target;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, uint count, uint size);

        public static bool RegisterDevice(HidUsageAndPage usageAndPage, RawInputDeviceFlags flags, IntPtr hwnd)
        {
            return Register(usageAndPage, (int)flags, hwnd);
        }

        public static bool UnregisterDevice(HidUsageAndPage usageAndPage)
        {
            return Register(usageAndPage, (int)RawInputDeviceFlags.Remove, IntPtr.Zero);
        }

        private static bool Register(HidUsageAndPage usageAndPage, int flags, IntPtr hwnd)
        {
            var device = new RAWINPUTDEVICE
            {
                UsagePage = (ushort)((int)usageAndPage >> 16),
                Usage = (ushort)((int)usageAndPage & 0xFFFF),
                Flags = flags,
                Target = hwnd
            };
            return RegisterRawInputDevices(new[] { device }, 1, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
        }
    }
}
