/*
 * A settings panel that the history window hosts in a placeholder. Its close button hands control
 * back to the host through CloseCallback, and Hide saves settings through the bound view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PeltaLin.CustomerHistoryModule.ViewModels;
using PeltaLin.Domain;

namespace PeltaLin.CustomerHistoryModule.Views
{
    public partial class CustomerTicketHistorySettingsView : UserControl
    {
        public CustomerTicketHistorySettingsView()
        {
            InitializeComponent();
        }
        public Action CloseCallback { get; set; }

        public void Show()
        {
            this.Visibility = Visibility.Visible;
            var settingVM = this.DataContext as CustomerTicketHistorySettingsViewModel;
        }

        public void Hide()
        {
            var settingVM = this.DataContext as CustomerTicketHistorySettingsViewModel;
            // The panel collapses only when saving succeeds; a missing view model or a false
            // result leaves it visible.
            if (settingVM?.SaveSettings() == true)
            {
                this.Visibility = Visibility.Collapsed;
            }
        }


        private void CloseClick(object sender, RoutedEventArgs e)
        {
            CloseCallback?.Invoke();
        }
    }
}
