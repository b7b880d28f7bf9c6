using System;
using System.Collections.ObjectModel;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.AddCustomerModule.ViewModels
{
    /// <summary>
    /// 选择会员
    /// Finds a member by card number or phone, typed or read by the page's card reader, and keeps the
    /// one chosen in SelectedCustomer.
    /// </summary>
    public class CustomerSelectViewModel : Bindable
    {
        public INavigationWindowService navigationWindowService;

        /// <summary>
        /// Reads a card with the page's reader (set by SelectCustomerPage).
        /// </summary>
        public Action CallCardReaderToSearchCustomerCallback { get; set; }

        /// <summary>
        /// Stops the page's reader reading on its own (set by SelectCustomerPage).
        /// </summary>
        public Action StopCardReaderReadingCallback { get; set; }

        public ObservableCollection<Customer> Customers { get; } = new ObservableCollection<Customer>();

        private string keyword;
        /// <summary>
        /// 卡号/手机号
        /// </summary>
        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; RaiseNotifyPropertyChanged("Keyword"); }
        }

        private Customer selectedCustomer;
        /// <summary>
        /// The member chosen; null until one is.
        /// </summary>
        public Customer SelectedCustomer
        {
            get { return selectedCustomer; }
            private set { selectedCustomer = value; RaiseNotifyPropertyChanged("SelectedCustomer"); }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// A card the reader read: it is searched for. True (stop reading) once a member was found.
        /// </summary>
        public bool SearchCustomByCardReader(string cardNumber)
        {
            Keyword = cardNumber;
            return Search();
        }

        /// <summary>
        /// Searches for Keyword. One member found is chosen at once and the page closes; several are
        /// listed to choose from; none leaves ErrorMessage. True when any was found.
        /// </summary>
        public bool Search()
        {
            Customers.Clear();
            if (string.IsNullOrWhiteSpace(Keyword))
            {
                ErrorMessage = LocalizeExtensions.Localize("请输入会员卡号或手机号");
                return false;
            }
            var customers = ObjectsContainer.GetObject<ICustomerServices>().SearchCustomers(Keyword.Trim(), out string message);
            if (customers == null || customers.Count == 0)
            {
                ErrorMessage = customers == null ? message : LocalizeExtensions.Localize("未找到会员");
                return false;
            }
            ErrorMessage = null;
            if (customers.Count == 1)
            {
                Select(customers[0]);
                return true;
            }
            foreach (var customer in customers)
            {
                Customers.Add(customer);
            }
            return true;
        }

        public IViewCommand SearchCommand
        {
            get { return new ActionCommand(() => Search()); }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        public IViewCommand ReadCardCommand
        {
            get { return new ActionCommand(() => CallCardReaderToSearchCustomerCallback?.Invoke()); }
        }

        /// <summary>
        /// Chooses the listed member given as parameter.
        /// </summary>
        public IViewCommand SelectCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    if (obj is Customer customer)
                    {
                        Select(customer);
                    }
                });
            }
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => Close()); }
        }

        private void Select(Customer customer)
        {
            SelectedCustomer = customer;
            Close();
        }

        private void Close()
        {
            StopCardReaderReadingCallback?.Invoke();
            navigationWindowService?.CloseWindow();
        }
    }
}
