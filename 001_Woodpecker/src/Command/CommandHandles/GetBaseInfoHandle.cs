using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using System;
using System.Collections.Generic;
using Woodpecker.Auth;
using Woodpecker.Command;
using Woodpecker.Upload.CommandProtoc;
using WoodpeckerClient.WoodpeckerUpload;

namespace Woodpecker.Command.CommandHandles
{
    /// <summary>
    /// Answers with the owner's fields, cashier job numbers, install paths and a version string.
    /// Everything goes in one NOP reply that carries the request's seq.
    /// </summary>
    public class GetBaseInfoHandle : ICommandHandle
    {
        public void handleMessage(ResponseCommandPackage responsePackage,
            Func<RequestCommandPackage, int> addRequsetMessage, DataSourceContainer dataSourceContainer)
        {
            Owner o = dataSourceContainer.GetContainerObject<IOwnerRepository>().Get(true);
            List<string> pathList = WoodpeckerPlugin.GetPeltalinInstallPath();
            string pathStr = "";
            foreach(string s in pathList)
            {
                // Every path gets "; " after it, so ["p1","p2"] gives "p1; p2; ". No paths gives
                // "".
                pathStr = pathStr + s + "; " ;
            }

            string cashierStr = "";
            IEnumerable<Cashier> cashiers = dataSourceContainer.GetContainerObject<ICashierRepository>().GetAllCashier();
            foreach (Cashier c in cashiers)
            {
                cashierStr = cashierStr + c.JobNumber + "; ";
            }

            var cashier = PeltaLin.Domain.Objects.Cashier.Current;
            RequestCommandPackage command = new RequestCommandPackage();
            command.commandType = RequestCommandType.NOP;
            command.seq = responsePackage.seq;
            command.timestamp = AuthManageUtils.GetNowTimeStamp();
            // The keys added below go into the owner's dictionary with Add, which throws if that
            // dictionary already holds the same key.
            command.commandInfos = AuthManageUtils.TransObject2Dict(o);
            if(WoodPeckerMsgManage.currentStartModel == WoodpeckerModel.deviceInfoModel)
            {
                command.commandInfos.Add("cashierInfo", cashierStr);
            }
            else
            {
                // Outside deviceInfoModel only the current cashier is sent, so Cashier.Current
                // must be set.
                command.commandInfos.Add("cashierInfo", cashier.JobNumber);
            }
            
            command.commandInfos.Add("pathStr", pathStr);
            // This is fixed text, not read from the installation, so it has to be changed by hand.
            command.commandInfos.Add("baseVersion", "4.66.2.346");
            addRequsetMessage(command);
        }
    }
}
