using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using System;
using Woodpecker.DbUpload;
using Woodpecker.Upload.CommandProtoc;

namespace Woodpecker.Command.CommandHandles
{
    public class GetDbDataHandle: ICommandHandle
    {
        public void handleMessage(ResponseCommandPackage responsePackage, Func<RequestCommandPackage, int> addRequsetMessage, DataSourceContainer dataSourceContainer)
        {
            Console.WriteLine("Query DB");
            RequestCommandPackage command = new RequestCommandPackage();
            command.commandType = RequestCommandType.NOP;
            command.seq = responsePackage.seq;
            command.timestamp = Auth.AuthManageUtils.GetNowTimeStamp();
            // commandInfos is used without being assigned, so this relies on the package creating
            // it. Only State's text is sent.
            command.commandInfos.Add("STATE", DbUploader.State.ToString());
            addRequsetMessage(command);
        }
    }
}
