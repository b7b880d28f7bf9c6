/*
 * Hooks the remote diagnosis window into the host's plug-in system. Init registers a main-menu
 * entry whose command is this object, LoadPluginViewConfigs describes an icon-only view under the
 * key "Woodpecker", and CreatePluginView hands back this object for that same key. As an ICommand,
 * Execute opens frmWoodpecker as a modal dialog and tracks it in a static handle that
 * ClearWindowHandle resets. GetPeltalinInstallPath separately locates installed copies of the
 * cashier program.
 */
using PeltaLin.Domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using PeltaLin.PluginManage;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PeltaLinNetwork.Entity;
using PeltaLin.Domain.Services;



namespace Woodpecker
{
    public class WoodpeckerPlugin : IPlugin, IMenuAction, ICommand
    {
        /// <summary>
        /// The same menu id is used both to register the entry and as its sort order.
        /// </summary>
        MenuIds menuid = MenuIds._10000;
        private static frmWoodpecker wpHandle;

        /// <summary>
        /// 窗体关闭时候用于窗口最大化的方式,将窗体句柄置为空
        /// </summary>
        public static void ClearWindowHandle()
        {
            // After this, the next Execute takes the first-open branch.
            wpHandle = null;

        }

        //加载菜单的时候，将开启窗体标志置为1（菜单启动），默认为0（会员发送通知启动 提示区启动）
        public bool Init()
        {
            frmWoodpecker.startModel = 1;
            MenuRegisterManager.Create("远程诊断工具", menuid, MenuCategory.Menu).AddIndustryVersion(IndustryVersion.None_n2).DisplayInMainMenu().SetSort((int)menuid).SetImage("", "pack://application:,,,/PeltaLin.Resources;component/Images/Menu/MainIcons/m_diagnosis.png").SetCommand(this);
            return true;
        }
        public bool ConfirmVersion(string versionInfo, string BaseVersion)
        {
            //   versionInfo是要求的版本，BaseVersion是已知的版本                   
            Version vers = new Version(versionInfo);
            // Returns true when the required version is at least the known one: "2.1" against
            // "2.0.5" gives true. A string not in Version format makes the constructor throw.
            Version bas = new Version(BaseVersion);
            //获取当前插件是否可以使用

            if (vers >= bas)
            {
                return true;
            }
            return false;
        }

        public object CreatePluginView(PluginViewConfig pluginViewConfig)
        {
            // The key must match the one LoadPluginViewConfigs publishes; any other key gets null.
            if (pluginViewConfig.Key == "Woodpecker")
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// 优先从已经启动的收银系统进程中获取路径，否则从注册表中查找安装路径。
        /// </summary>
        /// <returns>针对同一台机器安装了不同地方的多个收银系统，需要返回数目，让用户选择</returns>
        public static List<string> GetPeltalinInstallPath()
        {
            // A running cashier process takes priority over the registry and yields a single
            // entry: the plug-in runs inside it, so its file is the entry assembly's (also under
            // Mono, where the process itself is mono).
            var peltalinProcess = System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension(PELTALIN_PROCESS_NAME));
            // GetProcessesByName takes a name without extension, so "PosTouch.exe" is looked up as
            // "PosTouch".
            if (peltalinProcess.Count() > 0)
            {
                // This is the executable's file path, whereas the registry results below are
                // folder paths.
                var fileName = System.Reflection.Assembly.GetEntryAssembly().Location;
                return new List<string> { fileName };
            }
            var installPath = new List<string>();
            var realInstallPath = new List<string>();

            // Scans the 32-bit uninstall view of HKLM, where the machine has one, for entries whose
            // name begins with the product prefix.
            using (var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\"))
            {
                // A missing key yields no names, so the result is simply empty.
                foreach (var info in regkey?.GetSubKeyNames() ?? new string[0])
                {
                    if (info.StartsWith(PELTALIN_REGISTRY_PRE_NAME))
                    {
                        // An entry that cannot be opened or read, or has no install location, is
                        // skipped, and the scan goes on.
                        try
                        {
                            var value = regkey.OpenSubKey(info).GetValue(PELTALIN_REGISTRY_PATH_KEYNAME);
                            if (value is string location)
                            {
                                installPath.Add(location);
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }

            // Only folders that contain the cashier executable are kept, so uninstall entries
            // pointing elsewhere drop out.
            foreach (var path in installPath)
            {
                if (File.Exists(Path.Combine(path, PELTALIN_PROCESS_NAME)))
                {
                    realInstallPath.Add(path);
                }
            }
            return realInstallPath;
        }

        public IEnumerable<PluginViewConfig> LoadPluginViewConfigs()
        {
            List<PluginViewConfig> configs = new List<PluginViewConfig>();
            PluginViewConfig config = new PluginViewConfig();
            config.Key = "Woodpecker";
            config.PluginViewMode = PluginViewMode.IconOnly;
            config.PluginInfos = new Dictionary<string, string>()
            {
                {"menuCaption","远程诊断工具"},
                {"menuIcon","Images.Woodpecker.m_diagnosis.png"}
            };
            configs.Add(config);
            return configs;
        }
        public bool Reset()
        {

            // Has nothing to reset and always reports success.
            return true;
        }

        /// <summary>
        /// Uninstall subkeys are matched by this prefix and InstallLocation gives their folder. The
        /// executable name serves both the process lookup and the folder check.
        /// </summary>
        const string PELTALIN_REGISTRY_PRE_NAME = "{B5E13B33-2323-449B-8A50-6EC19FE1E504}_is";
        const string PELTALIN_REGISTRY_PATH_KEYNAME = "InstallLocation";
        const string PELTALIN_PROCESS_NAME = "PosTouch.exe";


        public event EventHandler CanExecuteChanged;

        public WoodpeckerPlugin()
        {
        }

        public void Execute()
        {
            frmWoodpecker.startModel = 1;
            if (wpHandle == null)   //如果为空表明第一次打开
            {
                frmWoodpecker fm = new frmWoodpecker();
                wpHandle = fm;
                // ShowDialog blocks until the window closes, so Refresh runs on the closed window,
                // and wpHandle keeps pointing at it until it is cleared.
                fm.ShowDialog();
                fm.Refresh();
            }
            else
            {
                // Even with a handle present, a new window is created and replaces it; closeFlag
                // is set to false before the window is shown.
                wpHandle = new frmWoodpecker();
                Console.WriteLine("窗体已实例化过");
                frmWoodpecker.closeFlag = false;
                wpHandle.ShowDialog();  //窗体已实例化过，将closeflag变量置为false 拦截关闭按钮事件 然后判断弹出tabItemList.Count 必要生成新窗口
            }
        }

        public void Execute(object parameter)
        {
            // The parameter is ignored.
            Execute();
        }
        public bool CanExecute(object parameter)
        {
            // The command is always enabled.
            return true;
        }
    }
}
