/*
 * Shows the details of one recharge log entry as a modal dialog: ShowDialog binds the given view
 * model and gives it a reference to the open window. That reference is cleared once the dialog
 * ends.
 */
using System.Windows.Controls;
using System.Windows;
using PeltaLin.Domain.Events;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.UIKit.Controls;
using PeltaLin.CustomerHistoryModule.ViewModels;

namespace PeltaLin.CustomerHistoryModule.Views
{
    /// <summary>
    /// CustomerRechargeLogDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerRechargeLogDetailView : WindowEx
    {
        public CustomerRechargeLogDetailView()
        {
            this.InitializeComponent();

        }


        public static bool? ShowDialog(CustomerRechargeLogDetailViewModel viewModel, Window Owner)
        {
            try
            {
                CustomerRechargeLogDetailView dialogView = new CustomerRechargeLogDetailView();
                viewModel.window = dialogView;
                dialogView.Owner = Owner;
                dialogView.DataContext = viewModel;
                
                return dialogView.ShowDialog();
            }
            finally
            {
                // This runs after the dialog closes and also when showing it throws; there is no
                // catch, so exceptions reach the caller.
                viewModel.window = null;
            }
        }

    }
}
