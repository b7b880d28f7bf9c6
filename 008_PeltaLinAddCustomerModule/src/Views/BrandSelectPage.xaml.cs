/*
 * Code-behind for a brand picker page whose DataContext is the AddCustomerViewModel passed in, so
 * its bindings act on the same view model as the customer page.
 */
using PeltaLin.AddCustomerModule.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLin.AddCustomerModule.Views
{
    /// <summary>
    /// BrandSelectPage.xaml 的交互逻辑
    /// </summary>
    public partial class BrandSelectPage : PeltaLin.UIKit.Controls.WindowPage
    {
        public BrandSelectPage()
        {
            InitializeComponent();
        }
        public BrandSelectPage(AddCustomerViewModel addCustomerViewModel)
        {
            InitializeComponent();
            this.DataContext = addCustomerViewModel;
        }
    }
}
