// Stand-in for the POS client (PosTouch): its PeltaLin.PluginManage.Plugins namespace, which the parts import but
// whose types they do not call.
namespace PeltaLin.PluginManage.Plugins
{
    internal static class PluginsNamespace
    {
    }
}
