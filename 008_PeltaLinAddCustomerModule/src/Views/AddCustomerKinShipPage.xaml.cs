using System;
using System.Windows.Input;
using PeltaLin.AddCustomerModule.ViewModels;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.AddCustomerModule.Views
{
    /// <summary>
    /// AddCustomerKinShipPage.xaml 的交互逻辑
    /// 会员亲属关系; its view model comes as DataContext.
    /// </summary>
    public partial class AddCustomerKinShipPage : WindowPage
    {
        public AddCustomerKinShipPage()
        {
            InitializeComponent();
        }

        protected override void OnLoaded()
        {
            // The window service exists once the page is shown; saving closes the window through it.
            if (DataContext is AddCustomerKinshipViewModel viewModel)
            {
                viewModel.navigationWindowService = NavigationWindowService;
            }
        }

        //亲属生日
        private void Birthday_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is AddCustomerKinshipViewModel viewModel)
            {
                var dt = SelectDateTimeService.SelectDay(now: viewModel.Birthday ?? DateTime.Now,
                                                         DataRange: DateTimeRange.Year.BirthDay_PageSize16,
                                                         monthRange: DateTimeRange.Month.All,
                                                         filter: null,
                                                         parent: CurrentWindow,
                                                         style: "Theme.DateTimePickerWindow.SelectDayStyle2",
                                                         title: LocalizeExtensions.Localize("亲属生日"));
                if (dt != null)
                {
                    viewModel.Birthday = dt;
                }
            }
        }
    }
}
