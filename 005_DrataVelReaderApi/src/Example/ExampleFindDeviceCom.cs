/*
 * Lists the serial port names that the Windows registry records under the SERIALCOMM device map,
 * calling the ANSI registry functions of advapi32 directly rather than going through
 * Microsoft.Win32. GetSerialPortNames opens the key and enumerates its values by index into fixed
 * 255-character buffers. It keeps each value's data as a port name and closes the key in a finally
 * block.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DrataVel.Reader.Api.Example
{
    /// <summary>
    /// example：获取设备comm
    /// </summary>
    public class ExampleFindDeviceCom
    {

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int RegCloseKey(int hKey);

        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int RegOpenKey(uint hKey, string lpSubKey, ref int phkResult);

        /// <summary>
        /// VBByRefStr lets the native call write into the managed string buffers passed by
        /// reference. The two length arguments go in as buffer sizes and come back as the counts
        /// actually written.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegEnumValueA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int RegEnumValue(int hKey, int dwIndex, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpValueName, ref int lpcbValueName, int lpReserved, int lpType, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpData, ref int lpcbData);

        /// <summary>
        /// 获取设备comm
        /// </summary>
        /// <returns></returns>
        public static string[] GetSerialPortNames()
        {
            string[] result = null;
            List<string> list = new List<string>();
            // Passed, cast to uint, as the predefined root key under which the subpath is opened.
            int hKey = -2147483646;
            int phkResult = -1;
            // A return of 0 means the key was opened; both the enumeration and the close in
            // finally depend on that check.
            int i = RegOpenKey((uint)hKey, @"Hardware\DEVICEMAP\SERIALCOMM", ref phkResult);
            try
            {
                if (i == 0)
                {
                    int index = 0;
                    int lenValueName = 0xff;
                    // The loop ends when RegEnumValue returns this value.
                    int methodSuccessFlag = 0x103;
                    string strValueName = "".PadRight(lenValueName, ' ');
                    int lpcbValueName = lenValueName;
                    // Both sizes are reset to the buffer length before each call, since the call
                    // overwrites them with the lengths it wrote.
                    int lpcbData = lenValueName;
                    string strValueData = "".PadRight(lenValueName, ' ');
                    while (RegEnumValue(phkResult, index, ref strValueName, ref lpcbValueName, 0, 0, ref strValueData, ref lpcbData) != methodSuccessFlag)
                    {
                        if (lpcbData > 0)
                        {
                            // The data count can include a terminating null, and dropping it keeps
                            // the null out of the name. For example, a count of 5 for COM3 plus
                            // its null becomes 4 and yields "COM3".
                            if (strValueData[lpcbData - 1] == '\0')
                            {
                                lpcbData--;
                            }
                            list.Add(strValueData.Substring(0, lpcbData));
                        }
                        index++;
                        strValueName = "".PadRight(lenValueName, ' ');
                        lpcbValueName = lenValueName;
                        lpcbData = lenValueName;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (i == 0)
                {
                    RegCloseKey(phkResult);
                }
            }
            // Callers always get an array, empty rather than null, even when opening the key
            // failed or an exception was swallowed.
            if (list.Count == 0)
            {
                result = new string[0];
            }
            else
            {
                result = list.ToArray();
            }
            return result;
        }
         
    }
}
