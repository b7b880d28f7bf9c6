/*
 * View model for a dialog that picks a start date and an end date, or a start date plus a day
 * count. The calendar writes only CurrentDateTime, which IsSelectStart routes into StartDateTime
 * or EndDateTime. Those setters recompute the day difference, and setting Days moves the end date
 * instead. Close and Sure end the dialog through navigationWindowService with DialogResult false
 * or true.
 */
using PeltaLin.Core;
using PeltaLin.UIKit.Controls;
using System;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    public enum CardStatus
    {
        Default = 0,

        Expire = 1,

        Refund = 2
    }
    /// <summary>
    /// 选择日期VIEW数据模型
    /// </summary>
    public class SelectDayViewModel : PeltaLin.Core.Bindable
    {
        /// <summary>
        /// Public field that the constructor does not set, so it must be assigned before the
        /// commands run. While it is null, Close does nothing and Sure never closes the window.
        /// </summary>
        public INavigationWindowService navigationWindowService;
        private bool isShowDays;
        private DateTime? startDateTime;
        private DateTime? endDateTime;
        private bool isSelectStart;
        private bool isSelectEnd;
        private DateTime currentDateTime;
        private int days;

        public SelectDayViewModel(DateTime? dateTime = null)
        {
            // Set before CurrentDateTime so that the initial date lands in StartDateTime.
            // EndDateTime stays null, so Days starts at 0.
            IsSelectStart = true;
            CurrentDateTime = dateTime ?? DateTime.Now;

            this.CloseCommand = new ActionCommand(() => { this.Close(); });
            this.SureCommand = new ActionCommand(() => { this.Sure(); });
        }

        /// <summary>
        /// 是否显示天数
        /// </summary>
        public bool IsShowDays
        {
            get { return isShowDays; }
            set
            {
                isShowDays = value;
                RaiseNotifyPropertyChanged("IsShowDays");
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return startDateTime; }
            set
            {
                startDateTime = value;
                if (StartDateTime.HasValue && EndDateTime.HasValue)
                {
                    // TimeSpan.Days truncates toward zero. For example, start on the 1st at 10:00
                    // and end on the 3rd at 09:00 gives 1. An end before the start gives a
                    // negative count.
                    days = endDateTime.Value.Subtract(startDateTime.Value).Days;
                }
                RaiseNotifyPropertyChanged("StartDateTime");
                // Days is raised even when one date is null and days kept its old value.
                RaiseNotifyPropertyChanged("Days");
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDateTime
        {
            get { return endDateTime; }
            set
            {
                endDateTime = value;
                if (StartDateTime.HasValue && EndDateTime.HasValue)
                {
                    days = endDateTime.Value.Subtract(startDateTime.Value).Days;
                }
                RaiseNotifyPropertyChanged("EndDateTime");
                RaiseNotifyPropertyChanged("Days");
            }
        }

        /// <summary>
        /// 是否选中开始时间
        /// </summary>
        public bool IsSelectStart
        {
            get { return isSelectStart; }
            set
            {
                isSelectStart = value;
                RaiseNotifyPropertyChanged("IsSelectStart");
            }
        }

        /// <summary>
        /// 是否选中结束时间
        /// </summary>
        public bool IsSelectEnd
        {
            get { return isSelectEnd; }
            set
            {
                isSelectEnd = value;
                RaiseNotifyPropertyChanged("IsSelectEnd");
            }
        }

        /// <summary>
        /// 当前日期时间
        /// </summary>
        public DateTime CurrentDateTime
        {
            get { return currentDateTime; }
            set
            {
                currentDateTime = value;
                // Whichever selection flag is active decides which end of the range the picked
                // calendar date replaces.
                if (IsSelectStart)
                {
                    StartDateTime = currentDateTime;
                }
                else
                {
                    EndDateTime = currentDateTime;
                }
                RaiseNotifyPropertyChanged("CurrentDateTime");
            }
        }

        /// <summary>
        /// 当前日期
        /// </summary>
        public DateTime Now { get { return DateTime.Now; } }

        /// <summary>
        /// 天数
        /// </summary>
        public int Days
        {
            get { return days; }
            set
            {
                days = value;
                if (startDateTime.HasValue)
                {
                    // Writes the backing field rather than the property, so the EndDateTime setter
                    // does not recompute days from the new end. Start on the 5th with Days 3 gives
                    // an end on the 8th. With no start, only the count is stored.
                    endDateTime = startDateTime.Value.AddDays(days);
                }
                RaiseNotifyPropertyChanged("Days");
                RaiseNotifyPropertyChanged("EndDateTime");
            }
        }

        /// <summary>
        /// 关闭命令
        /// </summary>
        public IViewCommand CloseCommand { get; private set; }

        /// <summary>
        /// 确定命令
        /// </summary>
        public IViewCommand SureCommand { get; private set; }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Close()
        {
            if (navigationWindowService != null)
            {
                navigationWindowService.CurrentWindow.DialogResult = false;
                navigationWindowService.CloseWindow();
            }
        }

        /// <summary>
        /// 获取日期
        /// </summary>
        private void Sure()
        {
            // The lifted comparison is false when either date is null, so a missing date skips the
            // warning and closes with a true result.
            if (EndDateTime < StartDateTime)
            {
                MessageBox.Show(this.navigationWindowService?.CurrentWindow, "结束时间应大于开始时间！".Localize(), "提醒".Localize(), MessageBoxButton.OK);
            }
            else
            {
                if (navigationWindowService != null)
                {
                    // Mirrors Close, but reports true so the opener can tell a confirmed range
                    // from a cancelled one.
                    navigationWindowService.CurrentWindow.DialogResult = true;
                    navigationWindowService.CloseWindow();
                }
            }
        }
    }
}
