using System;
using System.Windows;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.CustomerPrivilegeCardModule.Views;
using PeltaLin.Domain.Events;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.PluginManage;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule
{
    /// <summary>
    /// 模块主类
    /// 通过反射创建的模块入口
    /// </summary>
    public class ModuleMain : IModule
    {
        public bool Init()
        {
            //主程序加载完成后订阅会员权益卡事件
            new ApplicationEvent().AddEventHandler(InitModuleConfig,
                                                   ThreadOption.UIThread,
                                                   false,
                                                   eventItem => eventItem.ApplicationState == ApplicationState.AppLoaded);

            return true;
        }

        public bool Reset()
        {
            return true;
        }

        /// <summary>
        /// 增加模块配置
        /// </summary>
        public void InitModuleConfig(ApplicationEventArgs applicationEvent)
        {
            CustomerPrivilegeCardModuleEvent.Current.AddEventHandler(NotifyCustomerPrivilegeCardEvent, ThreadOption.UIThread);
        }

        /// <summary>
        /// 打开会员权益卡界面：the member's cards are loaded before the list window opens as a dialog over
        /// the client's window.
        /// </summary>
        private void NotifyCustomerPrivilegeCardEvent(CustomerPrivilegeCardModuleArgs obj)
        {
            try
            {
                var viewModel = new CustomerPrivilegeCardViewModel(obj.CurrentCustomer);
                viewModel.Refresh();
                ShowCustomerPrivilegeCardWindow(viewModel, obj.OwnerWindow);
            }
            catch (Exception exc)
            {
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("会员权益卡界面打开失败：") + exc);
            }
        }

        private static void ShowCustomerPrivilegeCardWindow(CustomerPrivilegeCardViewModel viewModel, object ownerWindow)
        {
            INavigationWindowService navigationWindowService;
            NavigationWindowService.ShowDialogWindow(new CustomerPrivilegeCardWindow { DataContext = viewModel }, ownerWindow as Window, out navigationWindowService);
        }
    }
}
