/*
 * Gathers lists of local printing resources as KeyValueItem pairs for selection: USB printing hubs
 * found through WMI, USB printer registry entries, installed fonts, installed printers and a fixed
 * range of font sizes. GetUsbInfo always puts an empty item at index 0 ahead of the real entries.
 * GetUSBRegistryList does the same, but only when its registry key exists. The other lists start
 * with real entries. GetUsbRegistryKey looks up a registry entry by its value and returns its key.
 */
using Microsoft.Win32;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Management;

namespace Woodpecker.Tools
{
    class GetDrivePrinterInfo
    {
        public List<KeyValueItem> GetUsbInfo()
        {
            // Fixed at 0 here, so a hub is marked as in use only when its id equals the stored
            // UsbPrinterName setting.
            int usbType = 0;//平台默认USB类型
            List<KeyValueItem> kvList = new List<KeyValueItem>();
            KeyValueItem kvi = new KeyValueItem();
            kvList.Add(kvi);//预留位置
            ISystemSettingRepository systemSettingRepository = ObjectsContainer.GetObject<ISystemSettingRepository>();
            string oldUSBUid = systemSettingRepository.GetValue(SystemSettingKey.UsbPrinterName);  //已经设置命令模式
            string newUSBUid = systemSettingRepository.GetValue(SystemSettingKey.UsbPrinterName_New);//已经设置图形模式
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Win32_USBHub"));
            ManagementObjectCollection USBCollection = searcher.Get();
            int i = 1;
            foreach (ManagementObject item in USBCollection)
            {
                string itemName = item.Properties["Name"].Value.ToString();
                // Only hubs whose Name is one of these three localized names of the USB printing
                // support driver are listed; other hubs are skipped and do not advance the
                // counter.
                if (itemName == "USB 打印支持" || itemName == "USB Printing Support" || itemName == "USB 列印支援")
                {
                    string temp = item["PNPDeviceID"].ToString();
                    kvi = new KeyValueItem();
                    kvi.key = temp;
                    if (usbType == 0 && !string.IsNullOrEmpty(oldUSBUid) && oldUSBUid == temp)
                    {
                        kvi.value = "USB打印设备 " + i + "(已使用)";
                    }
                    else if (usbType == 1 && !string.IsNullOrEmpty(newUSBUid) && newUSBUid == temp)
                    {
                        kvi.value = "USB打印设备 " + i + "(已使用)";
                    }
                    else
                    {
                        kvi.value = $"USB打印设备 " + i ;
                    }
                    kvList.Add(kvi);
                    // The counter numbers matching hubs from 1 in WMI enumeration order. With
                    // three matches where the second equals the stored id, the labels read device
                    // 1, device 2 marked as used, and device 3.
                    i++;
                }
            }
            return kvList;
        }

        public static List<KeyValueItem> GetUSBRegistryList()
        {
            // Each subkey under USBPRINT becomes one entry: its own name is the value, and the
            // names of its child subkeys, joined with a pipe, are the key, so children A and B
            // give the key "A|B".
            RegistryKey usbKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USBPRINT");
            List<KeyValueItem> kvList = new List<KeyValueItem>();
            // When the key is absent, the list is returned empty, without the placeholder item.
            if (usbKey != null)//如果注册表的值存在
            {
                KeyValueItem kvi = new KeyValueItem();
                kvList.Add(kvi);//预留位置
                foreach (string vid in usbKey.GetSubKeyNames())
                {
                    string[] mids = usbKey.OpenSubKey(vid).GetSubKeyNames();
                    // Subkeys with no children of their own are left out.
                    if (mids != null && mids.Any())
                    {
                        KeyValueItem kvItem = new KeyValueItem() { key = string.Join("|", mids), value = vid };
                        kvList.Add(kvItem);
                    }
                }
            }
            return kvList;
        }

        public List<KeyValueItem> GetFontsInfo()
        {
            List<KeyValueItem> kvList = new List<KeyValueItem>();
            using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
            {
                System.Drawing.FontFamily[] fontFamilies = fonts.Families;
                if (fontFamilies != null && fontFamilies.Length > 0)
                {
                    // The array is used only for its length; families are added in reverse of the
                    // order Families returns them, with the name as both key and value.
                    String[] i = new String[fontFamilies.Length];
                    for (int j = 0; j < i.Length; j++)
                    {
                        KeyValueItem kvi = new KeyValueItem();
                        kvi.key = fontFamilies[fontFamilies.Length - j - 1].Name;
                        kvi.value = fontFamilies[fontFamilies.Length - j - 1].Name;
                        kvList.Add(kvi);
                    }
                }
            }
            return kvList;
        }

        public List<KeyValueItem> GetPrintersInfo()
        {
            List<KeyValueItem> kvList = new List<KeyValueItem>();
            // Each installed printer name serves as both key and value.
            foreach (String fPrinterName in PrinterSettings.InstalledPrinters)
            {
                KeyValueItem kvi = new KeyValueItem();
                kvi.key = fPrinterName;
                kvi.value = fPrinterName;
                kvList.Add(kvi);
            }
            return kvList;
        }

        public List<KeyValueItem> GetFontSizesInfo()
        {
            List<KeyValueItem> kvList = new List<KeyValueItem>();
            // Produces thirteen sizes, 8 through 20, as i runs from 0 to 12 and is offset by 8.
            for (int i = 0; i <= 12; i++)
            {
                KeyValueItem kvi = new KeyValueItem();
                kvi.key = (i + 8).ToString();
                kvi.value = (i + 8).ToString();
                kvList.Add(kvi);
            }
            return kvList;
        }

        public static String GetUsbRegistryKey(String usbValue)
        {
            // Reads the registry afresh on each call and returns the pipe-joined child names of
            // the first entry whose value equals usbValue, or an empty string when none does.
            foreach (KeyValueItem kvItem in GetUSBRegistryList())
            {
                if (kvItem.value == usbValue)
                {
                    return kvItem.key;
                }
            }
            return "";
        }
    }
}
