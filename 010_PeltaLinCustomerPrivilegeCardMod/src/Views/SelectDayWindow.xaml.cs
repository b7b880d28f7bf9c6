/*
 * Day selection page: it binds a supplied SelectDayViewModel and, once loaded, stores this page's
 * navigation service in that view model so the view model can navigate.
 */
using System.Windows.Controls;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Objects.ErrorObjects;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule.Views {
    /// <summary>
    /// SelectDayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectDayWindow : WindowPage {
        SelectDayViewModel Model;

        public SelectDayWindow() {
            InitializeComponent();
        }

        public SelectDayWindow(SelectDayViewModel selectDayViewModel) {
            this.InitializeComponent();
            // Kept in Model so OnLoaded can reach the same instance used for bindings.
            Model = selectDayViewModel;
            this.DataContext = Model;
        }

        protected override void OnLoaded() {
            base.OnLoaded();

            Model.navigationWindowService = this.NavigationWindowService;
        }
    }
}
