using System.Windows;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 会员历史（消费历史、充值历史）
    /// One shared instance serves every opening of CustomerRechargeHistoryView; SetCustomer switches it
    /// to the member the client asked for.
    /// </summary>
    public class CustomerHistoryViewModel : Bindable
    {
        public static CustomerHistoryViewModel Current { get; } = new CustomerHistoryViewModel();

        private CustomerHistoryViewModel()
        {
            TicketHistorySettingsViewModel = new CustomerTicketHistorySettingsViewModel();
        }

        /// <summary>
        /// The open history window, the owner of the dialogs opened from it.
        /// </summary>
        public Window Window { get; set; }

        private Customer customer;
        public Customer Customer
        {
            get { return customer; }
            private set { customer = value; RaiseNotifyPropertyChanged("Customer"); }
        }

        private CustomerRechargeHistoryViewModel customerRechargeHistoryViewModel;
        /// <summary>
        /// 充值历史
        /// </summary>
        public CustomerRechargeHistoryViewModel CustomerRechargeHistoryViewModel
        {
            get { return customerRechargeHistoryViewModel; }
            private set { customerRechargeHistoryViewModel = value; RaiseNotifyPropertyChanged("CustomerRechargeHistoryViewModel"); }
        }

        private HistoryTicketsViewModel historyTicketsViewModel;
        /// <summary>
        /// 消费历史
        /// </summary>
        public HistoryTicketsViewModel HistoryTicketsViewModel
        {
            get { return historyTicketsViewModel; }
            private set { historyTicketsViewModel = value; RaiseNotifyPropertyChanged("HistoryTicketsViewModel"); }
        }

        /// <summary>
        /// 消费历史显示设置; the settings panel of the window binds to it.
        /// </summary>
        public CustomerTicketHistorySettingsViewModel TicketHistorySettingsViewModel { get; }

        /// <summary>
        /// Switches to the member: both histories start again from their first page, and the window
        /// opens on the recharges when isRecharge, else on the purchases (that list loads at once).
        /// </summary>
        public void SetCustomer(Customer customer, bool isRecharge)
        {
            Customer = customer;
            CustomerRechargeHistoryViewModel = new CustomerRechargeHistoryViewModel(customer);
            HistoryTicketsViewModel = new HistoryTicketsViewModel(customer);
            CustomerRechargeHistoryViewModel.IsRecharge = isRecharge;
            HistoryTicketsViewModel.IsTicket = !isRecharge;
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => Window?.Close()); }
        }
    }
}
