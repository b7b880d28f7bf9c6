/*
 * Detail page that binds a supplied card rule view model as its data context and, once loaded,
 * gives that view model the page's navigation service for detail navigation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using PeltaLin.UIKit.Controls;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;

namespace PeltaLin.CustomerPrivilegeCardModule.Views
{
    /// <summary>
    /// PrivilegeCardDetailWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrivilegeCardDetailWindow : WindowPage
    {
        PrivilegeCardRuleViewModel Model;

        public PrivilegeCardDetailWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The passed view model becomes both the stored Model and the binding source, so the
        /// bindings and OnLoaded act on one instance.
        /// </summary>
        public PrivilegeCardDetailWindow(PrivilegeCardRuleViewModel privilegeCardRuleViewModel)
        {
            InitializeComponent();

            Model = privilegeCardRuleViewModel;

            this.DataContext = Model;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            Model.navigationDetailService = this.NavigationWindowService;
        }
    }
}
