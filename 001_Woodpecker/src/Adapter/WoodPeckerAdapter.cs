using System.IO;
using System.Reflection;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure;
using Woodpecker.Command;

namespace Woodpecker.Adapter
{
    /// <summary>
    /// 自启动适配器: the message manager when the tool is started on its own (startModel 0). It
    /// reads the databases of the cashier installation in selfStart_PeltalinInstallPath.
    /// </summary>
    public class WoodPeckerAdapter : WoodPeckerMsgManage
    {
        /// <summary>
        /// 收银系统安装目录 (null: the working directory, as the base manager)
        /// </summary>
        public string selfStart_PeltalinInstallPath { get; set; }

        public override void Init()
        {
            if (!string.IsNullOrEmpty(selfStart_PeltalinInstallPath))
            {
                BindingFlags flag = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetProperty;
                string dbPath = Path.Combine(selfStart_PeltalinInstallPath, "PosDB", "posDB.db");
                string appDbPath = Path.Combine(selfStart_PeltalinInstallPath, "PosDB", "applog.db");
                typeof(DatabaseContext).GetProperty("DBFilePath", flag).SetValue(null, dbPath, null);
                typeof(DatabaseContext).GetProperty("AppDBFilePath", flag).SetValue(null, appDbPath, null);
                dataSourceContainer = new DataSourceContainerAdapter(appDbPath, PosClientContext.DeviceId);
            }
            base.Init();
            StartModel = Start_Model.SELF_START;
            currentStartModel = StartModel;
        }
    }
}
