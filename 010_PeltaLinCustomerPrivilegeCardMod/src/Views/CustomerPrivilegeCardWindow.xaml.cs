/*
 * Code-behind for the main privilege card window that, once loaded, gives its navigation service
 * to the shared view model instance.
 */
using System.Windows;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule.Views {
    /// <summary>
    /// Interaction logic for CustomerPrivilegeCardWindow.xaml
    /// </summary>
    public partial class CustomerPrivilegeCardWindow {
        public CustomerPrivilegeCardWindow() {
            InitializeComponent();
        }

        protected override void OnLoaded() {
            base.OnLoaded();
            // Assigned in OnLoaded after the base handler runs, so the static Current instance
            // holds this window's service.
            CustomerPrivilegeCardViewModel.Current.navigationWindowService = this.NavigationWindowService;
        }
    }
}
