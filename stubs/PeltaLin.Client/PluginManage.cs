// Stand-in for the POS client (PosTouch): the plug-in and module contracts the client loads by reflection.
using System.Collections.Generic;

namespace PeltaLin.PluginManage
{
    /// <summary>A plug-in: created by the client and initialised once at start-up.</summary>
    public interface IPlugin
    {
        bool Init();
        object CreatePluginView(PluginViewConfig pluginViewConfig);
        IEnumerable<PluginViewConfig> LoadPluginViewConfigs();
        bool Reset();
    }

    /// <summary>A module: created by the client and initialised once at start-up.</summary>
    public interface IModule
    {
        bool Init();
        bool Reset();
    }

    public enum PluginViewMode
    {
        IconOnly,
        Full
    }

    public class PluginViewConfig
    {
        public string Key { get; set; }
        public PluginViewMode PluginViewMode { get; set; }
        public Dictionary<string, string> PluginInfos { get; set; }
    }
}
