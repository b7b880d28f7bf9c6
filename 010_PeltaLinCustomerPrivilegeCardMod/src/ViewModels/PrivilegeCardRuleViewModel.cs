using PeltaLin.Core;
using PeltaLin.CustomerPrivilegeCardModule.Views;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    /// <summary>
    /// 权益卡规则VIEW数据模型：权益卡详情，以及购买权益卡（选择导购、支付、保存）
    /// </summary>
    public class PrivilegeCardRuleViewModel : Bindable
    {
        private readonly PrivilegeCardRule privilegeCardRule;
        private bool isBuy;
        /// <summary>
        /// Set by the detail window once it has loaded.
        /// </summary>
        public INavigationWindowService navigationDetailService;
        /// <summary>
        /// Set by the pay window once it has loaded.
        /// </summary>
        public INavigationWindowService navigationPayService;

        public PrivilegeCardRuleViewModel(PrivilegeCardRule privilegeCardRule, Customer customer)
        {
            this.privilegeCardRule = privilegeCardRule;
            CurrentCustomer = customer;
            Guiders = new ObservableCollection<GuiderItemViewModel>();
            ShowDetailCommand = new ActionCommand(() => { ShowDetail(); });
            BuyCommand = new ActionCommand(() => { Buy(); });
            PayCommand = new ActionCommand(() => { Pay(); });
            CloseCommand = new ActionCommand(() => { Close(); });
            ClosePayCommand = new ActionCommand(() => { ClosePay(); });
        }

        /// <summary>
        /// Called after a card has been bought, so that the card list shows it.
        /// </summary>
        public Action ActionRefresh { get; set; }

        public Customer CurrentCustomer { get; }

        public string Name { get { return privilegeCardRule?.name; } }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal SellPrice { get { return privilegeCardRule?.sellPrice ?? 0; } }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int? AvaliableDays { get { return privilegeCardRule?.avaliableDays; } }

        public string Description { get { return privilegeCardRule?.description; } }

        /// <summary>
        /// 是否购买：true shows the detail with its buy button, false only shows the detail.
        /// </summary>
        public bool IsBuy
        {
            get { return isBuy; }
            set
            {
                isBuy = value;
                RaiseNotifyPropertyChanged("IsBuy");
            }
        }

        /// <summary>
        /// 导购
        /// </summary>
        public ObservableCollection<GuiderItemViewModel> Guiders { get; }

        /// <summary>
        /// The client's payment panel for the card's price; made when the pay window opens.
        /// </summary>
        public PaymentModuleProxy PaymentModuleProxy { get; private set; }

        public IViewCommand ShowDetailCommand { get; }
        public IViewCommand BuyCommand { get; }
        public IViewCommand PayCommand { get; }
        public IViewCommand CloseCommand { get; }
        public IViewCommand ClosePayCommand { get; }

        /// <summary>
        /// 加载导购，全部未选
        /// </summary>
        public void LoadGuiders()
        {
            Guiders.Clear();
            foreach (var guider in ObjectsContainer.GetObject<IGuiderRepository>().GetGuiders())
            {
                Guiders.Add(new GuiderItemViewModel(guider));
            }
        }

        /// <summary>
        /// 保存购买：sells a card of this rule to the current member at the rule's price, paid by the given
        /// method and credited to the checked guiders.
        /// </summary>
        public bool SavePrivilegeCard(PayMethod payMethod, out string msg)
        {
            if (privilegeCardRule == null || CurrentCustomer == null)
            {
                msg = "请先选择会员！".Localize();
                return false;
            }
            if (payMethod == null)
            {
                msg = "请选择支付方式！".Localize();
                return false;
            }
            var requestModel = new BuyPrivilegeCardRequestModel
            {
                customerUid = CurrentCustomer.UId,
                privilegeCardRuleUid = privilegeCardRule.uid,
                payAmount = SellPrice,
                payMethodCode = payMethod.PayMethodCode,
                guiderUids = Guiders.Where(g => g.IsSelected).Select(g => g.UId).ToList(),
                cashierUid = Cashier.Current.UId
            };
            return ObjectsContainer.GetObject<ICustomerServices>().BuyPrivilegeCard(requestModel, out msg);
        }

        private void ShowDetail()
        {
            if (navigationDetailService == null || navigationDetailService.IsWindowClosed())
            {
                var win = new PrivilegeCardDetailWindow(this);
                NavigationWindowService.ShowDialogWindow(win, CustomerPrivilegeCardViewModel.Current?.navigationWindowService?.CurrentWindow, out navigationDetailService);
            }
        }

        private void Buy()
        {
            if (navigationPayService == null || navigationPayService.IsWindowClosed())
            {
                LoadGuiders();
                PaymentModuleProxy = new PaymentModuleProxy(SellPrice);
                var win = new PrivilegeCardPayWindow(this);
                NavigationWindowService.ShowDialogWindow(win, navigationDetailService?.CurrentWindow, out navigationPayService);
            }
        }

        private void Pay()
        {
            string msg;
            if (!SavePrivilegeCard(PaymentModuleProxy?.SelectedPayMethod, out msg))
            {
                MessageBox.Show(navigationPayService?.CurrentWindow, msg, "提醒".Localize());
                return;
            }
            MessageBox.Show(navigationPayService?.CurrentWindow, "购买成功!".Localize(), "提醒".Localize());
            if (navigationPayService != null)
            {
                navigationPayService.CurrentWindow.DialogResult = true;
                navigationPayService.CloseWindow();
            }
            navigationDetailService?.CloseWindow();
            ActionRefresh?.Invoke();
        }

        private void ClosePay()
        {
            navigationPayService?.CloseWindow();
        }

        private void Close()
        {
            navigationDetailService?.CloseWindow();
        }
    }
}
