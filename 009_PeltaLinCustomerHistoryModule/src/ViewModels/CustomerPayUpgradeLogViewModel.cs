using System.Collections.ObjectModel;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 会员付费升级记录: the member's paid level upgrades, newest first, loaded when it is made.
    /// </summary>
    public class CustomerPayUpgradeLogViewModel : Bindable
    {
        public INavigationWindowService navigationWindowService;

        public CustomerPayUpgradeLogViewModel(Customer customer)
        {
            Customer = customer;
            Load();
        }

        public Customer Customer { get; }

        public ObservableCollection<CustomerPayUpgradeLog> PayUpgradeLogs { get; } = new ObservableCollection<CustomerPayUpgradeLog>();

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        private void Load()
        {
            if (Customer == null)
            {
                return;
            }
            var logs = ObjectsContainer.GetObject<ICustomerServices>().QueryPayUpgradeLogs(Customer.UId, out string message);
            if (logs == null)
            {
                ErrorMessage = message;
                return;
            }
            foreach (var log in logs)
            {
                PayUpgradeLogs.Add(log);
            }
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => navigationWindowService?.CloseWindow()); }
        }
    }
}
