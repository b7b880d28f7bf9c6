using System;
using Woodpecker.Upload.CommandProtoc;

namespace Woodpecker.Command
{
    /// <summary>
    /// 协助命令处理: answers one command of the diagnosis service. The reply goes through
    /// addRequsetMessage with the command's seq.
    /// </summary>
    public interface ICommandHandle
    {
        void handleMessage(ResponseCommandPackage responsePackage,
            Func<RequestCommandPackage, int> addRequsetMessage, DataSourceContainer dataSourceContainer);
    }
}
