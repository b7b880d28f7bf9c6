/*
 * Registers the customer history plugin in two stages. Init only subscribes to the application
 * event. Once startup has finished, that handler installs the WPF waiting-lock hook and subscribes
 * to CustomerHistoryModuleEvent on the UI thread. Each history event opens a dialog chosen by its
 * SelectorStyle, and any error while opening it is logged, not rethrown.
 */
using System;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.PluginManage;
using PeltaLin.Domain.Events;
using PeltaLin.Core;
using System.Windows;
using PeltaLin.CustomerHistoryModule.Views;
using PeltaLin.CustomerHistoryModule.ViewModels;
using PeltaLin.UIKit.Controls;
using PeltaLin.CustomerHistoryModule.Common;

namespace PeltaLin.CustomerHistoryModule
{
    public class ModuleMain : IModule
    {
        public bool Init()
        {
            // The filter passes only the StartupFinished state, so the hook and the event
            // subscription are set up after startup rather than during plugin loading.
            new ApplicationEvent().AddEventHandler(InitModuleConfig, ThreadOption.UIThread, false, eventItem => eventItem.ApplicationState == ApplicationState.StartupFinished);

            return true;
        }


        void InitModuleConfig(ApplicationEventArgs obj)
        {
            WaitingWorkerThreadEx.Init();
            CustomerHistoryModuleEvent.Current.AddEventHandler(NotifyCustomerHistoryEvent, ThreadOption.UIThread, false);
        }

        private void NotifyCustomerHistoryEvent(CustomerHistoryModuleArgs obj)
        {
            try
            {
                INavigationWindowService naviService = null;
                // A null SelectorStyle counts as 0, and any value other than 0 or 1 opens nothing.
                switch (obj.SelectorStyle ?? 0)
                {
                    //会员的消费历史 充值历史
                    case 0:
                        // The shared Current view model gets the customer and the recharge flag
                        // before the dialog opens, so the view it feeds shows this customer.
                        CustomerHistoryViewModel.Current.SetCustomer(obj.CurrentCustomer, obj.IsRecharge);
                        CustomerRechargeHistoryView.ShowDialog(obj);
                        break;
                    case 1:
                        // This style builds a new view model for each event, unlike style 0, which
                        // reuses the shared Current instance.
                        CustomerPayUpgradeLogViewModel viewmodel1 = new CustomerPayUpgradeLogViewModel(obj.CurrentCustomer);
                        CustomerPayUpgradeLogPage page1 = new CustomerPayUpgradeLogPage();
                        page1.SetPageData(viewmodel1);
                        NavigationWindowService.ShowDialogWindow(page1, obj, out naviService);
                        break;
                }
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("会员历史界面打开失败：", "Full", false, null) + e.ToString());
            }
        }

        public bool Reset()
        {
            return true;
        }
    }
}
