using System;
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
    /// The member's recharges since StartDateTime, newest first, a page at a time: the view asks for
    /// the next page (SearchNext) when its list is scrolled to the bottom.
    /// </summary>
    public class CustomerRechargeHistoryViewModel : Bindable
    {
        public const int PageSize = 20;

        private readonly Customer customer;
        private int pageIndex;
        private bool isLoaded;

        public CustomerRechargeHistoryViewModel(Customer customer)
        {
            this.customer = customer;
        }

        public ObservableCollection<CustomerRechargeLog> RechargeLogs { get; } = new ObservableCollection<CustomerRechargeLog>();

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
                if (isRecharge && !isLoaded)
                {
                    Search();
                }
            }
        }

        private DateTime? startDateTime;
        /// <summary>
        /// 开始日期; a new date loads the list again from its first page.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return startDateTime; }
            set
            {
                if (startDateTime == value)
                {
                    return;
                }
                startDateTime = value;
                RaiseNotifyPropertyChanged("StartDateTime");
                Search();
            }
        }

        private bool hasMore = true;
        /// <summary>
        /// False once a page came back short: there is nothing more to load.
        /// </summary>
        public bool HasMore
        {
            get { return hasMore; }
            private set { hasMore = value; RaiseNotifyPropertyChanged("HasMore"); }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// 查询: the list from its first page.
        /// </summary>
        public void Search()
        {
            isLoaded = true;
            pageIndex = 0;
            RechargeLogs.Clear();
            HasMore = true;
            SearchNext();
        }

        /// <summary>
        /// 下一页: appends the next page; a failed query keeps the page to ask for again.
        /// </summary>
        public void SearchNext()
        {
            if (customer == null || !HasMore)
            {
                return;
            }
            var logs = ObjectsContainer.GetObject<ICustomerServices>()
                                       .QueryRechargeLogs(customer.UId, StartDateTime, pageIndex + 1, PageSize, out string message);
            if (logs == null)
            {
                ErrorMessage = message;
                return;
            }
            ErrorMessage = null;
            pageIndex++;
            foreach (var log in logs)
            {
                RechargeLogs.Add(log);
            }
            HasMore = logs.Count == PageSize;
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
            CustomerRechargeLogDetailView.ShowDialog(new CustomerRechargeLogDetailViewModel(log, customer),
                                                     CustomerHistoryViewModel.Current.Window);
        }
    }
}
