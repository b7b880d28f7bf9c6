using PeltaLin.Core;
using PeltaLin.CustomerPrivilegeCardModule.Views;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;
using System;

namespace PeltaLin.CustomerPrivilegeCardModule.ViewModels
{
    /// <summary>
    /// 权益卡延期VIEW数据模型：通过选择日期窗口选择新的有效期并保存
    /// </summary>
    public class PrivilegeCardExtendViewModel : Bindable
    {
        private readonly CustomerPrivilegeCard customerPrivilegeCard;
        private string name;
        private DateTime? newStartTime;
        private DateTime? newEndTime;
        /// <summary>
        /// Set by the extend window once it has loaded.
        /// </summary>
        public INavigationWindowService navigationWindowService;
        private INavigationWindowService navigationSelectDayService;

        public PrivilegeCardExtendViewModel(CustomerPrivilegeCard customerPrivilegeCard)
        {
            this.customerPrivilegeCard = customerPrivilegeCard;
            SelectDayCommand = new ActionCommand(() => { SelectDay(); });
            SureCommand = new ActionCommand(() => { Sure(); });
            CloseCommand = new ActionCommand(() => { Close(); });
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaiseNotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// 当前有效期
        /// </summary>
        public DateTime? AvaliableStartTime { get { return customerPrivilegeCard?.avaliableStartTime; } }

        public DateTime? AvaliableEndTime { get { return customerPrivilegeCard?.avaliableEndTime; } }

        /// <summary>
        /// 新的有效期
        /// </summary>
        public DateTime? NewStartTime
        {
            get { return newStartTime; }
            set
            {
                newStartTime = value;
                RaiseNotifyPropertyChanged("NewStartTime");
            }
        }

        public DateTime? NewEndTime
        {
            get { return newEndTime; }
            set
            {
                newEndTime = value;
                RaiseNotifyPropertyChanged("NewEndTime");
            }
        }

        public IViewCommand SelectDayCommand { get; }
        public IViewCommand SureCommand { get; }
        public IViewCommand CloseCommand { get; }

        /// <summary>
        /// 选择日期窗口的数据：starts from the validity chosen so far, else the card's own (a card without a
        /// start starts today).
        /// </summary>
        public SelectDayViewModel CreateSelectDayViewModel()
        {
            var selectDayViewModel = new SelectDayViewModel(NewStartTime ?? AvaliableStartTime ?? DateTime.Now.Date);
            selectDayViewModel.EndDateTime = NewEndTime ?? AvaliableEndTime;
            selectDayViewModel.IsShowDays = true;
            return selectDayViewModel;
        }

        /// <summary>
        /// 保存延期
        /// </summary>
        public bool SaveExtend(out string msg)
        {
            if (customerPrivilegeCard == null || !NewEndTime.HasValue)
            {
                msg = "请选择新的有效期！".Localize();
                return false;
            }
            var requestModel = new ExtendPrivilegeCardRequestModel
            {
                privilegeCardUid = customerPrivilegeCard.uid,
                avaliableStartTime = NewStartTime,
                avaliableEndTime = NewEndTime,
                cashierUid = Cashier.Current.UId
            };
            return ObjectsContainer.GetObject<ICustomerServices>().ExtendPrivilegeCard(requestModel, out msg);
        }

        private void SelectDay()
        {
            if (navigationSelectDayService == null || navigationSelectDayService.IsWindowClosed())
            {
                var selectDayViewModel = CreateSelectDayViewModel();
                var win = new SelectDayWindow(selectDayViewModel);
                // The day window closes with true only once its end is not before its start.
                if (NavigationWindowService.ShowDialogWindow(win, navigationWindowService?.CurrentWindow, out navigationSelectDayService) == true)
                {
                    NewStartTime = selectDayViewModel.StartDateTime;
                    NewEndTime = selectDayViewModel.EndDateTime;
                }
            }
        }

        private void Sure()
        {
            string msg;
            if (!SaveExtend(out msg))
            {
                MessageBox.Show(navigationWindowService?.CurrentWindow, msg, "提醒".Localize());
                return;
            }
            MessageBox.Show(navigationWindowService?.CurrentWindow, "延期成功!".Localize(), "提醒".Localize());
            if (navigationWindowService != null)
            {
                navigationWindowService.CurrentWindow.DialogResult = true;
                navigationWindowService.CloseWindow();
            }
        }

        private void Close()
        {
            if (navigationWindowService != null)
            {
                navigationWindowService.CurrentWindow.DialogResult = false;
                navigationWindowService.CloseWindow();
            }
        }
    }
}
