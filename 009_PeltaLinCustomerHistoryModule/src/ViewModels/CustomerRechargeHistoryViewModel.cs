using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PeltaLin.Core;
using PeltaLin.CustomerHistoryModule.Views;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 会员充值历史
    /// The member's recharges since StartDateTime, newest first, a page at a time.
    /// </summary>
    public class CustomerRechargeHistoryViewModel : PagedHistoryViewModel<CustomerRechargeLog, CustomerRechargeLog>
    {
        public const int PageSize = 20;

        public CustomerRechargeHistoryViewModel(Customer customer) : base(customer, PageSize)
        {
        }

        public ObservableCollection<CustomerRechargeLog> RechargeLogs { get { return Rows; } }

        private bool isRecharge;
        /// <summary>
        /// Whether the recharge list is the one shown; the first time it is, its first page loads.
        /// </summary>
        public bool IsRecharge
        {
            get { return isRecharge; }
            set
            {
                isRecharge = value;
                RaiseNotifyPropertyChanged("IsRecharge");
                OnShown(isRecharge);
            }
        }

        protected override List<CustomerRechargeLog> QueryPage(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string message)
        {
            return ObjectsContainer.GetObject<ICustomerServices>().QueryRechargeLogs(customerUid, startDate, pageIndex, pageSize, out message);
        }

        protected override IEnumerable<CustomerRechargeLog> ToRows(CustomerRechargeLog log)
        {
            return new[] { log };
        }

        /// <summary>
        /// 充值详情 of the recharge given as parameter.
        /// </summary>
        public IViewCommand ShowDetailCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    if (obj is CustomerRechargeLog log)
                    {
                        ShowDetail(log);
                    }
                });
            }
        }

        private void ShowDetail(CustomerRechargeLog log)
        {
            CustomerRechargeLogDetailView.ShowDialog(new CustomerRechargeLogDetailViewModel(log, Customer),
                                                     CustomerHistoryViewModel.Current.Window);
        }
    }
}
