/*
 * Page for extending a privilege card: it binds the given extend view model and, once loaded,
 * passes it this page's navigation service.
 */
using System.Windows.Controls;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Objects.ErrorObjects;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.CustomerPrivilegeCardModule.Views {
    /// <summary>
    /// Interaction logic for PrivilegeCardExtendWindow.xaml
    /// </summary>
    public partial class PrivilegeCardExtendWindow : WindowPage {
        PrivilegeCardExtendViewModel Model;

        public PrivilegeCardExtendWindow() {
            InitializeComponent();
        }

        public PrivilegeCardExtendWindow(PrivilegeCardExtendViewModel model) {
            InitializeComponent();
            Model = model;

            DataContext = Model;
        }

        protected override void OnLoaded() {
            base.OnLoaded();
            // Runs after the base load handler; the view model keeps the service in its
            // navigationWindowService field for later navigation.
            Model.navigationWindowService = NavigationWindowService;
        }
    }
}
