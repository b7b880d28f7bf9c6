/*
 * Shows the customer history window as a modal dialog bound to the shared
 * CustomerHistoryViewModel.Current, with the window handed back to that view model. Scrolling the
 * grid to its bottom pages in more rows for whichever mode is active. The settings button hosts a
 * CustomerTicketHistorySettingsView in PaymentSettingsPlaceholder and tears it down through the
 * panel's close callback.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using PeltaLin.Domain.Events;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.UIKit;
using PeltaLin.UIKit.Controls;
using PeltaLin.CustomerHistoryModule.ViewModels;
using System.Windows.Input;

namespace PeltaLin.CustomerHistoryModule.Views
{
    /// <summary>
    /// CustomerRechargeHistoryView.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerRechargeHistoryView : WindowEx
    {

        /// <summary>
        /// Settings panel, created on demand; null when no panel is hosted, so the next settings
        /// click builds a fresh one.
        /// </summary>
        private CustomerTicketHistorySettingsView _ticketHistorySettingsView;

        public CustomerRechargeHistoryView()
        {
            this.InitializeComponent();

        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
        }

        public static bool? ShowDialog(CustomerHistoryModuleArgs moduleArgs)
        {
            try
            {
                CustomerRechargeHistoryView dialogView = new CustomerRechargeHistoryView();
                dialogView.SetOwner(moduleArgs.OwnerHandle);

                // A missing WindowState falls back to Normal; the size is applied only when
                // supplied.
                dialogView.WindowState = moduleArgs.WindowState ?? WindowState.Normal;
                if (moduleArgs.WindowSize != null)
                {
                    dialogView.Width = moduleArgs.WindowSize.Value.Width;
                    dialogView.Height = moduleArgs.WindowSize.Value.Height;
                }
                dialogView.DataContext = CustomerHistoryViewModel.Current;
                // The view model gets a reference to this window so it can act on it.
                CustomerHistoryViewModel.Current.Window = dialogView;

                return dialogView.ShowDialog();
            }
            catch (Exception ex)
            {

                // Errors while building or showing the window are logged with a localized prefix,
                // and the method then returns false instead of throwing.
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("会员历史界面打开失败：", "Full", false, null) + ex.ToString());
            }

            return false;
        }

        private void DataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = e.OriginalSource as ScrollViewer;

            // The offset must be non-zero so that content which fits (ScrollableHeight 0, offset
            // 0) does not trigger paging; with ScrollableHeight 480 and offset 480 the bottom is
            // reached and the next page is requested.
            if (e.VerticalOffset != 0 && e.VerticalOffset == scrollViewer.ScrollableHeight)
            {
                if (CustomerHistoryViewModel.Current.CustomerRechargeHistoryViewModel?.IsRecharge ?? false)
                {
                    CustomerHistoryViewModel.Current.CustomerRechargeHistoryViewModel?.SearchNext();
                }

                // This check is independent of the recharge check, so each active mode loads its
                // own next page.
                if (CustomerHistoryViewModel.Current.HistoryTicketsViewModel?.IsTicket ?? false)
                {
                    CustomerHistoryViewModel.Current.HistoryTicketsViewModel?.queryNextTicketDataHistory();
                }

            }
        }


        /// <summary>
        /// 选择日期
        /// </summary>
        private void SelectDate1Click(object sender, MouseButtonEventArgs e)
        {
            DateTimePickerTextBox picker = sender as DateTimePickerTextBox;
            // The selector opens on the recharge view model's start date and offers the previous
            // and current years with every month.
            DateTime? newValue = SelectDateTimeService.SelectDay(
                        CustomerHistoryViewModel.Current.CustomerRechargeHistoryViewModel?.StartDateTime,
                        DateTimeRange.Year.Create(DateTime.Now.Year - 1, DateTime.Now.Year, step: 2),
                        DateTimeRange.Month.All,
                        null,
                        this,
                        "Theme.DateTimePickerWindow.SelectDayStyle1",
                        null);
            // A null result means no day was chosen, so the textbox keeps its value.
            if (newValue != null)
            {
                picker.DateTime = newValue;
            }
        }

        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            if (_ticketHistorySettingsView is null)
            {
                _ticketHistorySettingsView = new CustomerTicketHistorySettingsView();
                // Closing calls Hide (which saves settings), empties the placeholder and drops the
                // reference, so the next click recreates the panel.
                _ticketHistorySettingsView.CloseCallback = () =>
                {
                    _ticketHistorySettingsView.Hide();
                    PaymentSettingsPlaceholder.Content = null;
                    _ticketHistorySettingsView = null;
                };
                PaymentSettingsPlaceholder.Content = _ticketHistorySettingsView;
            }
            _ticketHistorySettingsView?.Show();
        }
    }
}
