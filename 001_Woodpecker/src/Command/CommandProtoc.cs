using System;
using System.Collections.Generic;
using Woodpecker.Command.CommandHandles;
using Woodpecker.Upload.CommandProtoc;

namespace Woodpecker.Command
{
    /// <summary>
    /// 命令协议: hands each command of the diagnosis service to its handler. The packages can be
    /// named through this class (CommandProtoc.ResponseCommandPackage) as well as through the
    /// namespace Woodpecker.Upload.CommandProtoc.
    /// </summary>
    public class CommandProtoc
    {
        /// <summary>
        /// 服务端下发的命令包
        /// </summary>
        public class ResponseCommandPackage : global::Woodpecker.Upload.CommandProtoc.ResponseCommandPackage
        {
        }

        /// <summary>
        /// 客户端回复的命令包
        /// </summary>
        public class RequestCommandPackage
        {
            public global::Woodpecker.Upload.CommandProtoc.RequestCommandType commandType { get; set; }
            public long seq { get; set; }
            public long timestamp { get; set; }
            public Dictionary<string, string> commandInfos { get; set; } = new Dictionary<string, string>();
        }

        private readonly WoodPeckerMsgManage m_manage;
        private readonly Dictionary<RequestCommandType, ICommandHandle> m_handles;

        /// <summary>
        /// The dispatcher of one message manager.
        /// </summary>
        public CommandProtoc(WoodPeckerMsgManage manage)
        {
            m_manage = manage;
            m_handles = new Dictionary<RequestCommandType, ICommandHandle>
            {
                { RequestCommandType.GET_BASE_INFO, new GetBaseInfoHandle() },
                { RequestCommandType.GET_DEVICES_INFO, new GetDevicesInfoHandle() },
                { RequestCommandType.GET_DB_STATE, new GetDbDataHandle() },
            };
        }

        /// <summary>
        /// 分发命令: a NOP asks for nothing; any other command goes to its handler, whose reply
        /// goes out through addRequsetPackage. A command without a handler throws.
        /// </summary>
        public void handle(ResponseCommandPackage response, Func<RequestCommandPackage, int> addRequsetPackage,
            DataSourceContainer dataSourceContainer)
        {
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response), "空的协助命令");
            }
            if (response.commandType == RequestCommandType.NOP)
            {
                return;
            }
            ICommandHandle handle;
            if (!m_handles.TryGetValue(response.commandType, out handle))
            {
                throw new NotSupportedException("未知的协助命令: " + response.commandType);
            }
            LogHelper.LogInfo(string.Format("## 处理协助命令 {0} seq {1}", response.commandType, response.seq));
            handle.handleMessage(response, addRequsetPackage, dataSourceContainer);
        }
    }
}
