using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeltaLin.AddCustomerModule.Views;
using PeltaLin.Core;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.AddCustomerModule.ViewModels
{
    /// <summary>
    /// 新增会员
    /// The member form: the member, its baby (sex, dates, milk and diaper brands), a family relation
    /// and the member who recommended it. Saving adds the member and its baby data through the
    /// client's services, hands the new member back in CurrentCustomer, closes the form and, when
    /// asked, goes on to the member's recharge.
    /// </summary>
    public class AddCustomerViewModel : Bindable
    {
        /// <summary>
        /// The page the form is on (set by AddCustomerPage); its window owns the form's pickers.
        /// </summary>
        public DependencyObject windowPage;

        public INavigationWindowService navigationWindowService;

        private INavigationWindowService brandNavigationWindowService;

        public AddCustomerViewModel()
        {
            KinshipViewModel = new AddCustomerKinshipViewModel(null);
            var babyServices = ObjectsContainer.GetObject<ICustomerBabyServices>();
            if (babyServices != null)
            {
                foreach (var tag in babyServices.GetDriedMilkBrands())
                {
                    DriedMilks.Add(new DriedMilkViewModel { Uid = tag.Uid, Name = tag.Name });
                }
                foreach (var tag in babyServices.GetPaperDiaperBrands())
                {
                    PaperDiapers.Add(new PaperDiaperViewModel { Uid = tag.Uid, Name = tag.Name });
                }
            }
        }

        #region 会员

        /// <summary>
        /// 是否跳转会员充值
        /// </summary>
        public bool GotoRechargeCustomer { get; set; }

        private string customerNumber;
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CustomerNumber
        {
            get { return customerNumber; }
            set { customerNumber = value; RaiseNotifyPropertyChanged("CustomerNumber"); }
        }

        private string customerName;
        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; RaiseNotifyPropertyChanged("CustomerName"); }
        }

        private string customerTel;
        public string CustomerTel
        {
            get { return customerTel; }
            set { customerTel = value; RaiseNotifyPropertyChanged("CustomerTel"); }
        }

        private int? sex;
        public bool IsMale
        {
            get { return sex == 1; }
            set { if (value) { sex = 1; } RaiseNotifyPropertyChanged("IsMale"); RaiseNotifyPropertyChanged("IsFemale"); }
        }

        public bool IsFemale
        {
            get { return sex == 0; }
            set { if (value) { sex = 0; } RaiseNotifyPropertyChanged("IsMale"); RaiseNotifyPropertyChanged("IsFemale"); }
        }

        private DateTime? birthday;
        /// <summary>
        /// 会员生日
        /// </summary>
        public DateTime? Birthday
        {
            get { return birthday; }
            set { birthday = value; RaiseNotifyPropertyChanged("Birthday"); }
        }

        private DateTime? expiryDate;
        /// <summary>
        /// 会员卡有效期; null: no end.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; RaiseNotifyPropertyChanged("ExpiryDate"); }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; RaiseNotifyPropertyChanged("Remarks"); }
        }

        private Customer recommendCustomer;
        /// <summary>
        /// 推荐人: an existing member, chosen through SelectCustomerPage.
        /// </summary>
        public Customer RecommendCustomer
        {
            get { return recommendCustomer; }
            set
            {
                recommendCustomer = value;
                RaiseNotifyPropertyChanged("RecommendCustomer");
                RaiseNotifyPropertyChanged("RecommendCustomers");
            }
        }

        /// <summary>
        /// The recommender as the list its combo box shows.
        /// </summary>
        public IEnumerable RecommendCustomers
        {
            get { return RecommendCustomer == null ? new Customer[0] : new[] { RecommendCustomer }; }
        }

        /// <summary>
        /// 亲属关系: a family relation saved with the new member when its name is filled in.
        /// </summary>
        public AddCustomerKinshipViewModel KinshipViewModel { get; }

        /// <summary>
        /// The member saved; null until the form was saved.
        /// </summary>
        public Customer CurrentCustomer { get; private set; }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        #endregion 会员

        #region 宝宝

        private int? babySex;
        public bool IsBoy
        {
            get { return babySex == 1; }
            set { if (value) { babySex = 1; } RaiseNotifyPropertyChanged("IsBoy"); RaiseNotifyPropertyChanged("IsGirl"); }
        }

        public bool IsGirl
        {
            get { return babySex == 0; }
            set { if (value) { babySex = 0; } RaiseNotifyPropertyChanged("IsBoy"); RaiseNotifyPropertyChanged("IsGirl"); }
        }

        private DateTime? babyBirthday;
        /// <summary>
        /// 宝宝生日
        /// </summary>
        public DateTime? BabyBirthday
        {
            get { return babyBirthday; }
            set { babyBirthday = value; RaiseNotifyPropertyChanged("BabyBirthday"); }
        }

        private DateTime? expectedDate;
        /// <summary>
        /// 预产期
        /// </summary>
        public DateTime? ExpectedDate
        {
            get { return expectedDate; }
            set { expectedDate = value; RaiseNotifyPropertyChanged("ExpectedDate"); }
        }

        /// <summary>
        /// 奶粉品牌 (the client's baby tags)
        /// </summary>
        public ObservableCollection<DriedMilkViewModel> DriedMilks { get; } = new ObservableCollection<DriedMilkViewModel>();

        /// <summary>
        /// 纸尿裤品牌 (the client's baby tags)
        /// </summary>
        public ObservableCollection<PaperDiaperViewModel> PaperDiapers { get; } = new ObservableCollection<PaperDiaperViewModel>();

        public IEnumerable SelectedDriedMilks
        {
            get { return DriedMilks.Where(b => b.IsSelect).ToList(); }
        }

        public IEnumerable SelectedPaperDiapers
        {
            get { return PaperDiapers.Where(b => b.IsSelect).ToList(); }
        }

        private IEnumerable brandSelectItems;
        /// <summary>
        /// The brands BrandSelectPage offers now: the milk or the diaper brands.
        /// </summary>
        public IEnumerable BrandSelectItems
        {
            get { return brandSelectItems; }
            private set { brandSelectItems = value; RaiseNotifyPropertyChanged("BrandSelectItems"); }
        }

        private string brandSelectTitle;
        public string BrandSelectTitle
        {
            get { return brandSelectTitle; }
            private set { brandSelectTitle = value; RaiseNotifyPropertyChanged("BrandSelectTitle"); }
        }

        #endregion 宝宝

        #region 方法

        public void OpenBrandSelectForDriedMilk()
        {
            BrandSelectItems = DriedMilks;
            BrandSelectTitle = LocalizeExtensions.Localize("奶粉品牌");
            ShowBrandSelectPage();
            RaiseNotifyPropertyChanged("SelectedDriedMilks");
        }

        public void OpenBrandSelectForPaperDiaper()
        {
            BrandSelectItems = PaperDiapers;
            BrandSelectTitle = LocalizeExtensions.Localize("纸尿裤品牌");
            ShowBrandSelectPage();
            RaiseNotifyPropertyChanged("SelectedPaperDiapers");
        }

        private void ShowBrandSelectPage()
        {
            NavigationWindowService.ShowDialogWindow(new BrandSelectPage(this), navigationWindowService?.CurrentWindow, out brandNavigationWindowService);
        }

        /// <summary>
        /// 品牌选择确定: the brands are chosen as they are toggled; this closes the brand page.
        /// </summary>
        public IViewCommand BrandSelectSureCommand
        {
            get { return new ActionCommand(() => brandNavigationWindowService?.CloseWindow()); }
        }

        /// <summary>
        /// Picks the date of the box whose Tag is given (Birthday, BabyBirthday, ExpectedDate, ExpiryDate).
        /// </summary>
        public void SelectDate(string tag)
        {
            var parent = windowPage == null ? null : Window.GetWindow(windowPage);
            var isExpiry = tag == "ExpiryDate";
            var date = SelectDateTimeService.SelectDay(now: GetDate(tag) ?? DateTime.Now,
                                                       DataRange: isExpiry ? DateTimeRange.Year.Create(DateTime.Now.Year, DateTime.Now.Year + 15, step: 16)
                                                                           : DateTimeRange.Year.BirthDay_PageSize16,
                                                       monthRange: DateTimeRange.Month.All,
                                                       filter: null,
                                                       parent: parent,
                                                       style: "Theme.DateTimePickerWindow.SelectDayStyle2",
                                                       title: null);
            if (date != null)
            {
                SetDate(tag, date);
            }
        }

        public DateTime? GetDate(string tag)
        {
            switch (tag)
            {
                case "Birthday": return Birthday;
                case "BabyBirthday": return BabyBirthday;
                case "ExpectedDate": return ExpectedDate;
                case "ExpiryDate": return ExpiryDate;
                default: return null;
            }
        }

        public void SetDate(string tag, DateTime? date)
        {
            switch (tag)
            {
                case "Birthday": Birthday = date; break;
                case "BabyBirthday": BabyBirthday = date; break;
                case "ExpectedDate": ExpectedDate = date; break;
                case "ExpiryDate": ExpiryDate = date; break;
            }
        }

        /// <summary>
        /// 选择推荐人: finds an existing member through SelectCustomerPage.
        /// </summary>
        public void SelectCustomer()
        {
            var customerSelectViewModel = new CustomerSelectViewModel();
            var page = new SelectCustomerPage();
            page.SetPageData(customerSelectViewModel);
            NavigationWindowService.ShowDialogWindow(page, navigationWindowService?.CurrentWindow, out INavigationWindowService selectNavigationWindowService);
            if (customerSelectViewModel.SelectedCustomer != null)
            {
                RecommendCustomer = customerSelectViewModel.SelectedCustomer;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public IViewCommand SaveCommand
        {
            get { return new ActionCommand(() => Save()); }
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => navigationWindowService?.CloseWindow()); }
        }

        /// <summary>
        /// Adds the member, then its baby data and family relation, through the client's services; on
        /// success hands it back in CurrentCustomer, closes the form and, if GotoRechargeCustomer, asks
        /// the client for its recharge. False, with ErrorMessage, when the form is short or the member
        /// service refuses; a failure after the member was added is shown but the member stays added.
        /// </summary>
        public bool Save()
        {
            if (string.IsNullOrWhiteSpace(CustomerNumber))
            {
                ErrorMessage = LocalizeExtensions.Localize("请输入会员卡号");
                return false;
            }
            if (string.IsNullOrWhiteSpace(CustomerName))
            {
                ErrorMessage = LocalizeExtensions.Localize("请输入会员姓名");
                return false;
            }
            var customer = new Customer
            {
                Number = CustomerNumber.Trim(),
                Name = CustomerName.Trim(),
                Tel = CustomerTel?.Trim(),
                Sex = sex,
                Birthday = Birthday,
                ExpiryDate = ExpiryDate,
                Remarks = Remarks,
                RecommendCustomerUid = RecommendCustomer?.UId
            };
            // A second save after a later step failed does not add the member again.
            string message = null;
            var saved = CurrentCustomer ?? ObjectsContainer.GetObject<ICustomerServices>().AddCustomer(customer, out message);
            if (saved == null)
            {
                ErrorMessage = message;
                return false;
            }
            CurrentCustomer = saved;

            var errors = new List<string>();
            var tagUids = DriedMilks.Where(b => b.IsSelect).Select(b => b.Uid)
                                    .Concat(PaperDiapers.Where(b => b.IsSelect).Select(b => b.Uid)).ToList();
            if (babySex != null || BabyBirthday != null || ExpectedDate != null || tagUids.Count > 0)
            {
                var baby = new CustomerBaby { CustomerUid = saved.UId, Sex = babySex, Birthday = BabyBirthday, ExpectedDate = ExpectedDate, TagUids = tagUids };
                if (!ObjectsContainer.GetObject<ICustomerBabyServices>().SaveCustomerBaby(baby, out string babyMessage))
                {
                    errors.Add(babyMessage);
                }
            }
            if (!string.IsNullOrWhiteSpace(KinshipViewModel.Name))
            {
                KinshipViewModel.Customer = saved;
                if (!KinshipViewModel.SaveKinShip())
                {
                    errors.Add(KinshipViewModel.ErrorMessage);
                }
            }
            if (errors.Count > 0)
            {
                // The member is added: the form stays open with what failed, and closing it hands the member back.
                ErrorMessage = string.Join(" ", errors);
                return false;
            }

            ErrorMessage = null;
            navigationWindowService?.CloseWindow();
            if (GotoRechargeCustomer)
            {
                new RequestRechargeEvent().RaiseEvent(new RequestRechargeArgs { Customer = saved });
            }
            return true;
        }

        #endregion 方法
    }
}
