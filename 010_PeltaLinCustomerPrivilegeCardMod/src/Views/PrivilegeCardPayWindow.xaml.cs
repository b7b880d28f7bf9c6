/*
 * Payment page for a privilege card rule. On load it puts the view model's payment methods panel
 * into a placeholder and gives the view model its navigation service; on unload it removes the
 * panel. A popup lets the user tick guiders and confirm them into a multi-select combo box.
 */
using System.Linq;
using System.Windows;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.Domain.Objects;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule.Views
{
    /// <summary>
    /// PrivilegeCardPayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrivilegeCardPayWindow : WindowPage
    {
        private PrivilegeCardRuleViewModel _privilegeCardRuleViewModel;
        private PaymentModuleProxy _paymentModuleProxy;
        
        public PrivilegeCardPayWindow()
        {
            InitializeComponent();
        }

        public PrivilegeCardPayWindow(PrivilegeCardRuleViewModel model) {
            InitializeComponent();
            _privilegeCardRuleViewModel = model;
            DataContext = _privilegeCardRuleViewModel;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Skipped when built with the parameterless constructor, which leaves the view model
            // null.
            if (_privilegeCardRuleViewModel != null)
            {
                _paymentModuleProxy = _privilegeCardRuleViewModel.PaymentModuleProxy;
                
                PaymentMethodsPlaceholder.Children.Add(_paymentModuleProxy.PaymentMethodsPanel);
                _privilegeCardRuleViewModel.navigationPayService = this.NavigationWindowService;
            }
        }

        protected override void OnUnloaded()
        {
            base.OnUnloaded();
            
            // Detaches the payment panel so it has no parent when the page loads again; WPF allows
            // an element only one logical parent.
            PaymentMethodsPlaceholder.Children.Clear();
        }

        private void ClosePopupClick(object sender, RoutedEventArgs e) {
            Popup.IsOpen = false;
        }

        private void ConfirmClick(object sender, RoutedEventArgs e) {
            // The Where query is deferred, so the combo box gets a lazy sequence of the guiders
            // whose IsSelected is true.
            MultiComboBox1.SelectedItems = _privilegeCardRuleViewModel.Guiders.Where(item=>item.IsSelected);

            Popup.IsOpen = false;
        }
    }
}
