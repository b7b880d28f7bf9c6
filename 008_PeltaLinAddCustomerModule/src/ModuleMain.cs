/*
 * Adds the member-creation feature to the host once the host application reports that it has
 * finished loading. At that point it registers a factory for the baby services and subscribes to
 * the add-customer event. Each event first checks the industry version, a user setting and the
 * cashier's permission, in that order. It then opens either the kinship dialog or the add-customer
 * dialog, and passes the new customer back through the same args object. Any exception is logged
 * rather than rethrown.
 */
using System;
using PeltaLin.AddCustomerModule.ViewModels;
using PeltaLin.AddCustomerModule.Views;
using PeltaLin.Core;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.PluginManage;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.AddCustomerModule
{
    /// <summary>
    /// 模块主类
    /// 通过反射创建的模块入口
    /// </summary>
    public class ModuleMain : IModule
    {
        /// <summary>
        /// Init only subscribes; the filter drops every application state except AppLoaded, so
        /// InitModuleConfig runs on the UI thread after loading, and Init itself always reports
        /// success.
        /// </summary>
        public bool Init()
        {
            //主程序启动后，订阅应用状态事件，主程序加载完成后增加待添加会员模块
            new ApplicationEvent().AddEventHandler(InitModuleConfig,
                                                   ThreadOption.UIThread,
                                                   false,
                                                   eventItem => { return eventItem.ApplicationState == ApplicationState.AppLoaded; });

            return true;
        }

        /// <summary>
        /// Reset has nothing to undo and always reports success.
        /// </summary>
        public bool Reset()
        {
            return true;
        }

        /// <summary>
        /// 增加模块配置
        /// </summary>
        public void InitModuleConfig(ApplicationEventArgs applicationEvent)
        {
            //添加会员宝宝相关服务
            InstanceFactory.Current.MapDelegate<ICustomerBabyServices>(() => { return new CustomerBabyServices(); });

            //订阅会员新增事件
            AddCustomerModuleEvent.Current.AddEventHandler(NotifyAddCustomerEvent);
        }

        /// <summary>
        /// Handler for every add-customer event. Each guard that fails returns early, leaving obj
        /// without a new customer.
        /// </summary>
        private void NotifyAddCustomerEvent(AddCustomerModuleArgs obj)
        {
            try
            {
                // For any industry version other than BeautyMedical the event is ignored silently.
                if (PosClientContext.IndustryVersion != IndustryVersion.BeautyMedical)
                {
                    return;
                }

                //后台配置不允许新增会员
                var isDisableAddCustomer = ObjectsContainer.GetObject<IUserConfigRepository>()
                    .EqualsValue(UserConfigKeys.IsDisableAddCustomer, "0");
                // When the stored value equals "0", a notice owned by obj.OwnerWindow is shown and
                // no dialog opens.
                if (isDisableAddCustomer)
                {
                    MessageBox.OKShow(obj.OwnerWindow, LocalizeExtensions.Localize("后台设置不允许新增会员！"), LocalizeExtensions.Localize("提示"));
                    return;
                }

                //权限验证事件实例
                var requestCashierManagerArgs = new RequestCashierManagerEventArgs()
                {
                    CashierAuthVerify = new CashierAuthVerify(CashierAuthKey.CustomerCardMaintenance),
                    EnableUseCashierManagerAuth = true,
                };
                //调用权限管理模块
                new RequestCashierManagerEvent().RaiseEvent(requestCashierManagerArgs);
                // The permission result is read as soon as RaiseEvent returns; when it is false
                // the method returns without any message of its own.
                if (!requestCashierManagerArgs.IsSuccessed)
                {
                    return;
                }

                INavigationWindowService navigationWindowService;
                //有权限可进行相关操作
                if (obj.AddType == 1)
                {
                    // AddType 1 opens the kinship page for obj.CurrentCustomer; any other value,
                    // including 0, opens the add-customer page.
                    var addCustomerKinshipViewModel = new AddCustomerKinshipViewModel(obj.customerKinShip);
                    addCustomerKinshipViewModel.Customer = obj.CurrentCustomer;

                    NavigationWindowService.ShowDialogWindow(
                        new AddCustomerKinShipPage() { DataContext = addCustomerKinshipViewModel }, obj, out navigationWindowService);
                }
                else
                {
                    //打开添加会员界面
                    var addCustomerViewModel = new AddCustomerViewModel();
                    //是否跳转会员充值
                    addCustomerViewModel.GotoRechargeCustomer = obj.GotoRechargeCustomer;

                    addCustomerViewModel.CustomerNumber = obj.CustomerNumber;
                    addCustomerViewModel.CustomerTel = obj.CustomerNumber;
                    addCustomerViewModel.CustomerName = obj.CustomerNumber;

                    // The customer is copied back into obj after ShowDialogWindow returns, so the
                    // caller reads the result from the args it raised. Whatever the view model
                    // holds at that point replaces the previous value.
                    NavigationWindowService.ShowDialogWindow(
                new AddCustomerPage(addCustomerViewModel), obj, out navigationWindowService);

                    //传出新增加的客户信息
                    obj.CurrentCustomer = addCustomerViewModel.CurrentCustomer;
                }
            }
            catch (Exception exc)
            {
                // Failures at any step, including the setting lookup and the dialogs, are logged
                // with the exception text appended and are not rethrown.
                LoggerFactory.GetLogger()
                             .ErrorAsync(LocalizeExtensions.Localize("会员新增相关界面打开失败：")
                                         + exc);
            }
        }
    }
}
