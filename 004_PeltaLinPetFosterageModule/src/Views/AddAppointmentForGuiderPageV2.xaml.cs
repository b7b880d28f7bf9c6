/*
 * Code-behind for a page that edits an appointment held in a view model. The constructor sets that
 * view model as the DataContext, keeps a copy of its starting remark, and asks it to save when the
 * window's close button is clicked. The click and mouse-down handlers open date or time pickers
 * and write the chosen values back to the view model's start and end times. They clear IsSearch
 * when a value changes. OnLoaded passes the page's navigation service to the view model and sets
 * up the remark box for the current industry version.
 */
namespace PeltaLin.PetFosterageModule.Views
{
    using PeltaLin.PetFosterageModule.Locales;
    using PeltaLin.PetFosterageModule.ViewModels;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using PeltaLin.Domain.Objects;
    using PeltaLin.PetFosterageModule.Events;
    using PeltaLin.PetFosterageModule.Models;
    using PeltaLin.UIKit.Controls;

    /// <summary>
    /// AddAppointmentForGuiderPageV2.xaml 的交互逻辑
    /// </summary>
    public partial class AddAppointmentForGuiderPageV2 : WindowPage
    {
        /// <summary>
        /// Only the parameterised constructor sets this. With the parameterless constructor it
        /// stays null, which is why the key and click handlers return early when it is null.
        /// </summary>
        private AddAppointmentViewModel addAppointmentViewModel = null;

        /// <summary>
        /// RemarkTbx_TextChanged compares the box text against this, so text equal to the remark
        /// the page opened with does not clear IsSearch.
        /// </summary>
        private string orginalRemark;

        public AddAppointmentForGuiderPageV2()
        {
            this.InitializeComponent();
        }

        public AddAppointmentForGuiderPageV2(AddAppointmentViewModel model)
        {
            this.InitializeComponent();
            this.addAppointmentViewModel = model;
            this.DataContext = this.addAppointmentViewModel;
            this.orginalRemark = this.addAppointmentViewModel.Remark;
            // Handles the routed close-button event from any WindowStateButtonBar inside this
            // page, so EdittoSave runs before the window closes.
            this.AddHandler(WindowStateButtonBar.CloseButtonClickEvent, new RoutedEventHandler(delegate (object s, RoutedEventArgs e)
            {
                this.addAppointmentViewModel?.EdittoSave();
            }));
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // In these two industry versions the remark stays editable, and RemarkTbx_TextChanged
            // clears IsSearch instead.
            if (PosClientContext.IndustryVersion != IndustryVersion.PetArt
                && PosClientContext.IndustryVersion != IndustryVersion.solvilia
                )
            {
                // The binding has no source, so it resolves IsSearch against the DataContext. The
                // remark box is therefore read-only exactly while IsSearch is true.
                Binding binding = new Binding();
                binding.Path = new PropertyPath("IsSearch");
                binding.Mode = BindingMode.OneWay;
                this.RemarkTbx.SetBinding(TextBox.IsReadOnlyProperty, binding);
            }
            // Runs on every load, so the view model always navigates through the service of the
            // window currently hosting the page.
            this.addAppointmentViewModel.navigationWindowService = base.NavigationWindowService;
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.addAppointmentViewModel == null)
            {
                return;
            }

            // Return in the text box starts the customer lookup.
            if (e.Key == Key.Return)
            {
                this.addAppointmentViewModel.SelectCustomer();
            }
        }
        private void tb_Click(object sender, RoutedEventArgs e)
        {
            if (this.addAppointmentViewModel == null)
            {
                return;
            }

            // Asks for a time of day only, with minutes in 15-minute steps, starting from the
            // current start time.
            DateTime? date = SelectDateTimeService.SelectTime(this.addAppointmentViewModel.AppointmentTime, DateTimeRange.Hour.All, DateTimeRange.Minute.All_Interval15Minutes, Window.GetWindow(this), DefaultStyle.DateTimePickerWindow_SelectTime);
            if (date.HasValue)
            {
                // Keeps the existing date and replaces only the hour and minute. For example, a
                // start of 09:30 and a pick of 14:45 gives 14:45 on the same day, with seconds set
                // to zero.
                DateTime tempdate = this.addAppointmentViewModel.AppointmentTime.Value.Date.AddHours(date.Value.Hour).AddMinutes(date.Value.Minute);
                // IsSearch is cleared only when the time actually changes, so picking the same
                // time leaves it alone.
                if (this.addAppointmentViewModel.AppointmentTime != tempdate)
                {
                    this.addAppointmentViewModel.AppointmentTime = tempdate;
                    this.addAppointmentViewModel.IsSearch = false;
                }
            }
        }

        private void tbEndTime_Click(object sender, RoutedEventArgs e)
        {
            if (this.addAppointmentViewModel == null)
            {
                return;
            }

            DateTime? date = SelectDateTimeService.SelectTime(this.addAppointmentViewModel.AppointmentEndTime, DateTimeRange.Hour.All, DateTimeRange.Minute.All_Interval15Minutes, Window.GetWindow(this), DefaultStyle.DateTimePickerWindow_SelectTime);
            if (date.HasValue)
            {
                // Same date-preserving rebuild as the start time, applied to the end time.
                DateTime tempdate = this.addAppointmentViewModel.AppointmentEndTime.Value.Date.AddHours(date.Value.Hour).AddMinutes(date.Value.Minute);
                if (this.addAppointmentViewModel.AppointmentEndTime != tempdate)
                {
                    this.addAppointmentViewModel.AppointmentEndTime = tempdate;
                    this.addAppointmentViewModel.IsSearch = false;
                }
            }
        }

        private void StartDateTime_Click(object sender, RoutedEventArgs e)
        {
            if (this.addAppointmentViewModel == null)
            {
                return;
            }

            // Asks for a full date and time, with years limited to the current year through ten
            // years ahead and minutes in 15-minute steps.
            DateTime? date = SelectDateTimeService.SelectDayTime(this.addAppointmentViewModel.AppointmentTime, DateTimeRange.Year.Create(DateTime.Now.Year, DateTime.Now.Year + 10), DateTimeRange.Month.All, null, DateTimeRange.Hour.All, DateTimeRange.Minute.All_Interval15Minutes, Window.GetWindow(this), DefaultStyle.DateTimePickerWindow_SelectDayTime);
            if (date.HasValue)
            {
                // The value is replaced as picked, with no recombination, because the dialog
                // returns both date and time.
                if (this.addAppointmentViewModel.AppointmentTime != date.Value)
                {
                    this.addAppointmentViewModel.AppointmentTime = date.Value;
                    this.addAppointmentViewModel.IsSearch = false;
                }
            }
        }

        private void EndDateTime_Click(object sender, RoutedEventArgs e)
        {
            if (this.addAppointmentViewModel == null)
            {
                return;
            }

            DateTime? date = SelectDateTimeService.SelectDayTime(this.addAppointmentViewModel.AppointmentEndTime, DateTimeRange.Year.Create(DateTime.Now.Year, DateTime.Now.Year + 10), DateTimeRange.Month.All, null, DateTimeRange.Hour.All, DateTimeRange.Minute.All_Interval15Minutes, Window.GetWindow(this), DefaultStyle.DateTimePickerWindow_SelectDayTime);
            if (date.HasValue)
            {
                if (this.addAppointmentViewModel.AppointmentEndTime != date.Value)
                {
                    this.addAppointmentViewModel.AppointmentEndTime = date.Value;
                    this.addAppointmentViewModel.IsSearch = false;
                }
            }
        }


        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Asks for a day only. The existing hour and minute are then carried onto the picked
            // day.
            DateTime? date = SelectDateTimeService.SelectDay(this.addAppointmentViewModel.AppointmentTime, DateTimeRange.Year.Create(DateTime.Now.Year, DateTime.Now.Year + 10), DateTimeRange.Month.All, null, Window.GetWindow(this), "Theme.DateTimePickerWindow.SelectDayStyle1");
            if (date.HasValue)
            {
                // GetValueOrDefault yields midnight for an unset time, so an empty start or end
                // lands at 00:00 on the picked day.
                DateTime temp = this.addAppointmentViewModel.AppointmentTime.GetValueOrDefault();
                DateTime temp2 = this.addAppointmentViewModel.AppointmentEndTime.GetValueOrDefault();
                this.addAppointmentViewModel.AppointmentTime = date.Value.AddHours(temp.Hour).AddMinutes(temp.Minute);
                // For ordinary appointments the end moves to the picked day and keeps its own
                // time. For pet fosterage appointments the end is left unchanged here.
                if (!this.addAppointmentViewModel.IsPetFosterageAppointment)
                {
                    this.addAppointmentViewModel.AppointmentEndTime = date.Value.AddHours(temp2.Hour).AddMinutes(temp2.Minute);
                }
                this.addAppointmentViewModel.IsSearch = false;
            }
        }

        private void EndDateTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DateTime? date = SelectDateTimeService.SelectDay(this.addAppointmentViewModel.AppointmentEndTime, DateTimeRange.Year.Create(DateTime.Now.Year, DateTime.Now.Year + 10), DateTimeRange.Month.All, null, Window.GetWindow(this), "Theme.DateTimePickerWindow.SelectDayStyle1");
            if (date.HasValue)
            {
                // The end keeps its hour and minute and takes the picked day. The start time is
                // not touched.
                DateTime temp = this.addAppointmentViewModel.AppointmentEndTime.GetValueOrDefault();
                this.addAppointmentViewModel.AppointmentEndTime = date.Value.AddHours(temp.Hour).AddMinutes(temp.Minute);
                this.addAppointmentViewModel.IsSearch = false;
            }
        }

        private void RemarkTbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(PosClientContext.IndustryVersion == IndustryVersion.PetArt
                || PosClientContext.IndustryVersion == IndustryVersion.solvilia
                )
            {
                // Fires on every keystroke. Once the text differs from the remark the page opened
                // with, IsSearch is cleared. Typing the old text back does not set IsSearch again.
                if (this.orginalRemark != RemarkTbx.Text)
                {
                    this.addAppointmentViewModel.IsSearch = false;
                }
            }
        }

        private void RemarkTbx_GotFocus(object sender, RoutedEventArgs e)
        {
            // Places the caret after the last character whenever the box gains focus.
            RemarkTbx.CaretIndex = RemarkTbx.Text.Length;
        }
    }
}
