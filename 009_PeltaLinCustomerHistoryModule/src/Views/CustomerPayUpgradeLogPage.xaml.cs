using PeltaLin.CustomerHistoryModule.ViewModels;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerHistoryModule.Views
{
    /// <summary>
    /// CustomerPayUpgradeLogPage.xaml 的交互逻辑
    /// </summary>
    public partial class CustomerPayUpgradeLogPage : WindowPage
    {
        private CustomerPayUpgradeLogViewModel viewModel;

        public CustomerPayUpgradeLogPage()
        {
            InitializeComponent();
        }

        public void SetPageData(CustomerPayUpgradeLogViewModel customerPayUpgradeLogViewModel)
        {
            DataContext = viewModel = customerPayUpgradeLogViewModel;
        }

        protected override void OnLoaded()
        {
            // The window service exists once the page is shown; the view model closes the window through it.
            if (viewModel != null)
            {
                viewModel.navigationWindowService = NavigationWindowService;
            }
        }
    }
}
