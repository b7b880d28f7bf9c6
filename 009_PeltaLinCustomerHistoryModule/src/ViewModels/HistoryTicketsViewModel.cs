using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 会员消费历史
    /// The member's purchase tickets since StartDateTime, newest first, a page of tickets at a time;
    /// each product line of a ticket is one row (CustomerTicketItemViewModel), the first carrying the
    /// ticket's head.
    /// </summary>
    public class HistoryTicketsViewModel : PagedHistoryViewModel<CustomerTicket, CustomerTicketItemViewModel>
    {
        public const int PageSize = 10;

        public HistoryTicketsViewModel(Customer customer) : base(customer, PageSize)
        {
        }

        public ObservableCollection<CustomerTicketItemViewModel> TicketItems { get { return Rows; } }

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
                OnShown(isTicket);
            }
        }

        /// <summary>
        /// 下一页 of the purchase list.
        /// </summary>
        public void queryNextTicketDataHistory()
        {
            SearchNext();
        }

        protected override List<CustomerTicket> QueryPage(long customerUid, DateTime? startDate, int pageIndex, int pageSize, out string message)
        {
            return ObjectsContainer.GetObject<ICustomerServices>().QueryTickets(customerUid, startDate, pageIndex, pageSize, out message);
        }

        protected override IEnumerable<CustomerTicketItemViewModel> ToRows(CustomerTicket ticket)
        {
            return ticket.Items.Select((item, i) => new CustomerTicketItemViewModel(ticket, item, i == 0));
        }
    }
}
