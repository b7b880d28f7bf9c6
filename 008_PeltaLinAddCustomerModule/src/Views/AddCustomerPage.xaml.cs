/*
 * Code-behind for a customer-entry page that passes UI events to an AddCustomerViewModel. The
 * constructor that takes a view model links both sides: the view model gets a reference to this
 * page and becomes the DataContext. OnLoaded later gives it the page's navigation service. Most
 * handlers hand brand, date and customer selection to the view model. The birthday handler opens a
 * day picker itself and writes the result into KinshipViewModel. GlobalProperty.IsKeyboard decides
 * whether the on-screen keyboard opens on load.
 */
using PeltaLin.AddCustomerModule.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeltaLin.UIKit.Controls;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Layering;
using PosTouch;

namespace PeltaLin.AddCustomerModule.Views
{
    /// <summary>
    /// AddCustomerPage.xaml 的交互逻辑
    /// </summary>
    public partial class AddCustomerPage : WindowPage
    {
        AddCustomerViewModel addCustomerViewModel;
        /// <summary>
        /// Leaves addCustomerViewModel null, so the handlers that use ?. do nothing.
        /// </summary>
        public AddCustomerPage()
        {
            InitializeComponent();
        }

        public AddCustomerPage(AddCustomerViewModel model)
        {
            InitializeComponent();
            this.addCustomerViewModel = model;
            addCustomerViewModel.windowPage = this;
            this.DataContext = addCustomerViewModel;
        }


        protected override void OnLoaded()
        {
            // The navigation service is handed over here rather than in the constructor; the check
            // covers pages built without a view model.
            if (this.addCustomerViewModel != null)
            {
                this.addCustomerViewModel.navigationWindowService = this.NavigationWindowService;
            }
            if (GlobalProperty.IsKeyboard)
            {
                if (!ScreenKeyboard.IsRunning)
                {
                    PeltaLin.UIKit.Controls.ScreenKeyboard.Show();
                }
            }
        }

        private void MultiComboBox1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.addCustomerViewModel?.OpenBrandSelectForPaperDiaper();
        }

        private void MultiComboBox2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.addCustomerViewModel?.OpenBrandSelectForDriedMilk();
        }
        //点击日期
        private void TextBoxEx_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var txtbox = sender as TextBoxEx;
            // Hands the clicked box's Tag text to SelectDate.
            addCustomerViewModel?.SelectDate(((FrameworkElement)txtbox)?.Tag.ToString());
        }

        private void MultiComboBox_PreviewKeyDown(object sender, MouseButtonEventArgs e)
        {
            addCustomerViewModel?.SelectCustomer();
        }

        //会员生日
        private void TextBoxEx_PreviewMouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Reads DataContext instead of the field, so this works whenever DataContext holds an
            // AddCustomerViewModel.
            if (this.DataContext is AddCustomerViewModel)
            {
                AddCustomerViewModel viewModel = (AddCustomerViewModel)this.DataContext;
                var dt = PeltaLin.UIKit.Controls.SelectDateTimeService.SelectDay(now: DateTime.Now,
                                                          DataRange: PeltaLin.UIKit.Controls.DateTimeRange.Year.BirthDay_PageSize16,
                                                          monthRange: PeltaLin.UIKit.Controls.DateTimeRange.Month.All,
                                                          filter: null,
                                                          parent: this.CurrentWindow,
                                                          style: "Theme.DateTimePickerWindow.SelectDayStyle2",
                                                          title: LocalizeExtensions.Localize("会员生日", "Full", false, null));
                // Birthday is only overwritten when the picker returns a value; a null result
                // leaves it unchanged.
                if (null != dt)
                {
                    viewModel.KinshipViewModel.Birthday = dt;
                }
            }
        }

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Skips Show when the keyboard is already running.
			if(!ScreenKeyboard.IsRunning)
			{
				PeltaLin.UIKit.Controls.ScreenKeyboard.Show();
			}
			// Sets the flag so OnLoaded also opens the keyboard on later loads.
			GlobalProperty.IsKeyboard = true;
		}
	}
}
