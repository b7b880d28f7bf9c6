/*
 * Builds a device identifier from the MAC address of the first IP-enabled network adapter found
 * through WMI, and caches it in a static field for later calls.
 */
using System;
using System.Management;

namespace Woodpecker.Utils
{
    public class SystemUtils
    {
        public static String _macAddress = null;


        //设备GUID获取实现
        public static string GetMacAddress()
        {
            if (String.IsNullOrEmpty(_macAddress))
            {
                String mac = "";
                String result = "";
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection mbc = mc.GetInstances();
                foreach (ManagementObject m in mbc)
                {
                    if ((Boolean)m["IPEnabled"])
                    {
                        mac = m["MacAddress"].ToString();
                        m.Dispose();
                        string[] array_mac = mac.Split(':');
                        foreach (string str1 in array_mac)
                        {
                            // Each colon-separated hex pair is written in decimal and
                            // concatenated, so "0A:FF" becomes "10255".
                            result += Convert.ToInt32(str1, 16).ToString();
                        }
                        break;
                    }
                    m.Dispose();
                }
                // If no adapter is IP-enabled, the result is empty; because the cache check treats
                // empty as unset, the next call queries WMI again.
                _macAddress = result.Replace(":", "");
                return _macAddress;
            }
            return _macAddress;


        }
    }
}
