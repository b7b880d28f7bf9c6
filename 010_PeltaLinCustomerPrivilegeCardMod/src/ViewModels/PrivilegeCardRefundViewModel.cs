using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    /// <summary>
    /// 权益卡退卡VIEW数据模型：退款金额和退款方式
    /// </summary>
    public class PrivilegeCardRefundViewModel : Bindable
    {
        private readonly CustomerPrivilegeCard customerPrivilegeCard;
        private string name;
        private Customer currentCustomer;
        private decimal refundAmount;
        private PayMethod refundMethod;
        /// <summary>
        /// Set by the refund window once it has loaded.
        /// </summary>
        public INavigationWindowService navigationWindowService;

        public PrivilegeCardRefundViewModel(CustomerPrivilegeCard customerPrivilegeCard)
        {
            this.customerPrivilegeCard = customerPrivilegeCard;
            // The refund is the price paid for the card unless the cashier lowers it.
            RefundAmount = BuyPrice;
            RefundMethods = ObjectsContainer.GetObject<IPaymentRepository>().GetPayMethods(true).ToList();
            RefundMethod = RefundMethods.FirstOrDefault();
            SureCommand = new ActionCommand(() => { Sure(); });
            CloseCommand = new ActionCommand(() => { Close(); });
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaiseNotifyPropertyChanged("Name");
            }
        }

        public Customer CurrentCustomer
        {
            get { return currentCustomer; }
            set
            {
                currentCustomer = value;
                RaiseNotifyPropertyChanged("CurrentCustomer");
            }
        }

        /// <summary>
        /// 购卡金额
        /// </summary>
        public decimal BuyPrice { get { return customerPrivilegeCard?.buyPrice ?? 0; } }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmount
        {
            get { return refundAmount; }
            set
            {
                refundAmount = value;
                RaiseNotifyPropertyChanged("RefundAmount");
            }
        }

        /// <summary>
        /// 退款方式
        /// </summary>
        public List<PayMethod> RefundMethods { get; }

        public PayMethod RefundMethod
        {
            get { return refundMethod; }
            set
            {
                refundMethod = value;
                RaiseNotifyPropertyChanged("RefundMethod");
            }
        }

        public IViewCommand SureCommand { get; }
        public IViewCommand CloseCommand { get; }

        /// <summary>
        /// 保存退卡：at most the price paid is refunded, by the chosen method.
        /// </summary>
        public bool SaveRefund(out string msg)
        {
            if (customerPrivilegeCard == null || CurrentCustomer == null)
            {
                msg = "请先选择会员！".Localize();
                return false;
            }
            if (RefundAmount < 0 || RefundAmount > BuyPrice)
            {
                msg = "退款金额不能大于购卡金额！".Localize();
                return false;
            }
            if (RefundMethod == null)
            {
                msg = "请选择退款方式！".Localize();
                return false;
            }
            var requestModel = new RefundPrivilegeCardRequestModel
            {
                privilegeCardUid = customerPrivilegeCard.uid,
                customerUid = CurrentCustomer.UId,
                refundAmount = RefundAmount,
                refundMethodCode = RefundMethod.PayMethodCode,
                cashierUid = Cashier.Current.UId
            };
            return ObjectsContainer.GetObject<ICustomerServices>().RefundPrivilegeCard(requestModel, out msg);
        }

        private void Sure()
        {
            string msg;
            if (!SaveRefund(out msg))
            {
                MessageBox.Show(navigationWindowService?.CurrentWindow, msg, "提醒".Localize());
                return;
            }
            MessageBox.Show(navigationWindowService?.CurrentWindow, "退卡成功!".Localize(), "提醒".Localize());
            if (navigationWindowService != null)
            {
                navigationWindowService.CurrentWindow.DialogResult = true;
                navigationWindowService.CloseWindow();
            }
        }

        private void Close()
        {
            if (navigationWindowService != null)
            {
                navigationWindowService.CurrentWindow.DialogResult = false;
                navigationWindowService.CloseWindow();
            }
        }
    }
}
