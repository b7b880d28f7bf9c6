using System;
using System.Windows;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 充值详情: one recharge of the member.
    /// </summary>
    public class CustomerRechargeLogDetailViewModel : Bindable
    {
        /// <summary>
        /// The detail window while it is open (set by CustomerRechargeLogDetailView.ShowDialog).
        /// </summary>
        public Window window;

        public CustomerRechargeLogDetailViewModel(CustomerRechargeLog rechargeLog, Customer customer)
        {
            RechargeLog = rechargeLog;
            Customer = customer;
        }

        public CustomerRechargeLog RechargeLog { get; }

        public Customer Customer { get; }

        /// <summary>
        /// 到账金额: the money recharged plus the money given.
        /// </summary>
        public decimal TotalMoney
        {
            get { return RechargeLog.RechargeMoney + RechargeLog.GiftMoney; }
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => window?.Close()); }
        }
    }
}
