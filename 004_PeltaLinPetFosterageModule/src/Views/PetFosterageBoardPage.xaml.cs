using System;
using System.Windows;
using System.Windows.Input;
using PeltaLin.Domain.Objects;
using PeltaLin.PetFosterageModule.ViewModels;
using PeltaLin.UIKit.Controls;
using PosTouch;

namespace PeltaLin.PetFosterageModule.Views
{
    /// <summary>
    /// 宠物寄养房态：日历房态与实时房态。两个房态共用搜索和刷新；点击房间经 ModuleMain 打开寄养单，保存后刷新。
    /// </summary>
    public partial class PetFosterageBoardPage : WindowPage
    {
        private readonly PetFosterageCalendarViewModel calendarViewModel;
        private readonly PetFosterageRealtimeViewModel realtimeViewModel;

        public PetFosterageBoardPage()
        {
            InitializeComponent();
            calendarViewModel = new PetFosterageCalendarViewModel(
                (table, appointment, date) => ModuleMain.OpenAppointment(table, appointment, date, calendarViewModel.Appointments, Window.GetWindow(this), RefreshBoards),
                RefreshBoards,
                DateTime.Today);
            realtimeViewModel = new PetFosterageRealtimeViewModel(
                (table, appointment, date) => ModuleMain.OpenAppointment(table, appointment, date, realtimeViewModel.Appointments, Window.GetWindow(this), RefreshBoards),
                RefreshBoards);
            CalendarView.DataContext = calendarViewModel;
            RealtimeView.DataContext = realtimeViewModel;
        }

        /// <summary>
        /// 在客户端的预约窗口中打开房态
        /// </summary>
        public static void ShowBoards(Window owner)
        {
            INavigationWindowService navigationWindowService;
            PeltaLin.UIKit.Controls.NavigationWindowService.ShowDialogWindow(new PetFosterageBoardPage(), owner, out navigationWindowService);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The boards stand in the client's appointment window, which a checkout closes.
            ViewController.Current.AppointmentWindowService = NavigationWindowService;
            RefreshBoards();
        }

        private void RefreshBoards()
        {
            string calendarMessage;
            string realtimeMessage;
            var key = SearchKeyTbx.Text;
            calendarViewModel.Refresh(key, out calendarMessage);
            realtimeViewModel.SearchKey = key;
            realtimeViewModel.Refresh(out realtimeMessage);
            var message = string.IsNullOrEmpty(calendarMessage) ? realtimeMessage : calendarMessage;
            if (!string.IsNullOrEmpty(message))
            {
                ViewController.Current.ShowMessage(message);
            }
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            RefreshBoards();
        }

        private void SearchKeyTbx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                RefreshBoards();
            }
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshBoards();
        }

        private void ShowToday_Click(object sender, RoutedEventArgs e)
        {
            calendarViewModel.ShowToday();
            RefreshBoards();
        }

        private void ShowLast30Days_Click(object sender, RoutedEventArgs e)
        {
            calendarViewModel.ShowLast30Days();
            RefreshBoards();
        }

        private void MovePrevious_Click(object sender, RoutedEventArgs e)
        {
            calendarViewModel.MoveDate(-calendarViewModel.DayCount);
            RefreshBoards();
        }

        private void MoveNext_Click(object sender, RoutedEventArgs e)
        {
            calendarViewModel.MoveDate(calendarViewModel.DayCount);
            RefreshBoards();
        }

        /// <summary>
        /// 新增寄养：默认放到起始日第一间空房
        /// </summary>
        private void AddStay_Click(object sender, RoutedEventArgs e)
        {
            ModuleMain.OpenAppointment(calendarViewModel.GetFirstAvailableTable(), null, calendarViewModel.StartDate, calendarViewModel.Appointments, Window.GetWindow(this), RefreshBoards);
        }
    }
}
