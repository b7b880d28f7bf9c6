using System;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit.Controls;

namespace PeltaLin.AddCustomerModule.ViewModels
{
    /// <summary>
    /// 会员亲属关系
    /// A family relation of a member: a new one, or the one given to edit.
    /// </summary>
    public class AddCustomerKinshipViewModel : Bindable
    {
        private readonly CustomerKinShip customerKinShip;

        public INavigationWindowService navigationWindowService;

        public AddCustomerKinshipViewModel(CustomerKinShip customerKinShip)
        {
            this.customerKinShip = customerKinShip;
            if (customerKinShip != null)
            {
                name = customerKinShip.Name;
                relation = customerKinShip.Relation;
                sex = customerKinShip.Sex;
                birthday = customerKinShip.Birthday;
                tel = customerKinShip.Tel;
            }
        }

        private Customer customer;
        /// <summary>
        /// 所属会员
        /// </summary>
        public Customer Customer
        {
            get { return customer; }
            set { customer = value; RaiseNotifyPropertyChanged("Customer"); }
        }

        private string name;
        /// <summary>
        /// 亲属姓名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; RaiseNotifyPropertyChanged("Name"); }
        }

        private string relation;
        /// <summary>
        /// 关系（如 妈妈、儿子）
        /// </summary>
        public string Relation
        {
            get { return relation; }
            set { relation = value; RaiseNotifyPropertyChanged("Relation"); }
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
        public DateTime? Birthday
        {
            get { return birthday; }
            set { birthday = value; RaiseNotifyPropertyChanged("Birthday"); }
        }

        private string tel;
        public string Tel
        {
            get { return tel; }
            set { tel = value; RaiseNotifyPropertyChanged("Tel"); }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// 保存并关闭
        /// </summary>
        public IViewCommand SaveCommand
        {
            get
            {
                return new ActionCommand(() =>
                {
                    if (SaveKinShip())
                    {
                        navigationWindowService?.CloseWindow();
                    }
                });
            }
        }

        public IViewCommand CloseCommand
        {
            get { return new ActionCommand(() => navigationWindowService?.CloseWindow()); }
        }

        /// <summary>
        /// Saves the relation for Customer through the client's customer services; false, with
        /// ErrorMessage, when there is no member or no name, or the service refuses.
        /// </summary>
        public bool SaveKinShip()
        {
            if (Customer == null)
            {
                ErrorMessage = LocalizeExtensions.Localize("请先选择会员");
                return false;
            }
            if (string.IsNullOrWhiteSpace(Name))
            {
                ErrorMessage = LocalizeExtensions.Localize("请输入亲属姓名");
                return false;
            }
            var kinShip = customerKinShip ?? new CustomerKinShip();
            kinShip.CustomerUid = Customer.UId;
            kinShip.Name = Name.Trim();
            kinShip.Relation = Relation;
            kinShip.Sex = sex;
            kinShip.Birthday = Birthday;
            kinShip.Tel = Tel;
            if (!ObjectsContainer.GetObject<ICustomerServices>().SaveCustomerKinShip(kinShip, out string message))
            {
                ErrorMessage = message;
                return false;
            }
            ErrorMessage = null;
            return true;
        }
    }
}
