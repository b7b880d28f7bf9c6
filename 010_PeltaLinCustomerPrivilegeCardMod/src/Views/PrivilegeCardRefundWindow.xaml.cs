/*
 * Refund page for a privilege card: it binds the given refund view model as data context and,
 * after the base load handler runs, passes that view model this page's navigation service.
 */
using System.Windows.Controls;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Objects.ErrorObjects;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule.Views {
    /// <summary>
    /// 窗口PrivilegeCardRefundWindow.xaml的交互逻辑
    /// </summary>
    public partial class PrivilegeCardRefundWindow : WindowPage {
        PrivilegeCardRefundViewModel Model;

        public PrivilegeCardRefundWindow() {
            this.InitializeComponent();
        }

        public PrivilegeCardRefundWindow(PrivilegeCardRefundViewModel privilegeCardRefundViewModel) {
            InitializeComponent();
            // Model and DataContext hold the same instance, so what OnLoaded sets is seen by the
            // bindings.
            Model = privilegeCardRefundViewModel;
            DataContext = Model;
        }

        protected override void OnLoaded() {
            base.OnLoaded();

            Model.navigationWindowService = NavigationWindowService;
        }
    }
}
