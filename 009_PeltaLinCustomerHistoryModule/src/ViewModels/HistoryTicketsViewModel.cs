using System;
using System.Collections.ObjectModel;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 会员消费历史
    /// The member's purchase tickets since StartDateTime, newest first, a page of tickets at a time;
    /// each product line of a ticket is one row (CustomerTicketItemViewModel), the first carrying the
    /// ticket's head. The view asks for the next page when its list is scrolled to the bottom.
    /// </summary>
    public class HistoryTicketsViewModel : Bindable
    {
        public const int PageSize = 10;

        private readonly Customer customer;
        private int pageIndex;
        private bool isLoaded;

        public HistoryTicketsViewModel(Customer customer)
        {
            this.customer = customer;
        }

        public ObservableCollection<CustomerTicketItemViewModel> TicketItems { get; } = new ObservableCollection<CustomerTicketItemViewModel>();

        private bool isTicket;
        /// <summary>
        /// Whether the purchase list is the one shown; the first time it is, its first page loads.
        /// </summary>
        public bool IsTicket
        {
            get { return isTicket; }
            set
            {
                isTicket = value;
                RaiseNotifyPropertyChanged("IsTicket");
                if (isTicket && !isLoaded)
                {
                    queryTicketDataHistory();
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
                queryTicketDataHistory();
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
        /// 查询消费历史: the list from its first page.
        /// </summary>
        public void queryTicketDataHistory()
        {
            isLoaded = true;
            pageIndex = 0;
            TicketItems.Clear();
            HasMore = true;
            queryNextTicketDataHistory();
        }

        /// <summary>
        /// 下一页: appends the next page of tickets; a failed query keeps the page to ask for again.
        /// </summary>
        public void queryNextTicketDataHistory()
        {
            if (customer == null || !HasMore)
            {
                return;
            }
            var tickets = ObjectsContainer.GetObject<ICustomerServices>()
                                          .QueryTickets(customer.UId, StartDateTime, pageIndex + 1, PageSize, out string message);
            if (tickets == null)
            {
                ErrorMessage = message;
                return;
            }
            ErrorMessage = null;
            pageIndex++;
            foreach (var ticket in tickets)
            {
                for (int i = 0; i < ticket.Items.Count; i++)
                {
                    TicketItems.Add(new CustomerTicketItemViewModel(ticket, ticket.Items[i], i == 0));
                }
            }
            HasMore = tickets.Count == PageSize;
        }
    }
}
