using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// One product line: a row of the product picker, and then a service or sale line of the
    /// appointment page. Selecting a row in a single-choice picker clears the other rows; on the
    /// appointment page a change of selection or quantity re-totals the appointment.
    /// </summary>
    public class AppointmentProductViewModel : Bindable
    {
        private readonly AppointmentSearchProductViewModel searchProductViewModel;
        private readonly bool single;
        private AddAppointmentViewModel addAppointmentViewModel;
        private bool isSelect;
        private decimal? quantity;
        private bool isShowClose;

        public AppointmentProductViewModel(Product product, AppointmentSearchProductViewModel searchProductViewModel, bool single, AddAppointmentViewModel addAppointmentViewModel = null)
        {
            Product = product;
            this.searchProductViewModel = searchProductViewModel;
            this.single = single;
            this.addAppointmentViewModel = addAppointmentViewModel;
            CustomerPassProductUid = product == null ? null : product.CustomerPassProductUid;
            CloseCommand = new ActionCommand(obj => Remove());
        }

        public Product Product { get; private set; }

        /// <summary>
        /// The member's pass the line is taken from, when it is.
        /// </summary>
        public long? CustomerPassProductUid { get; set; }

        /// <summary>
        /// 1 service item, 2 sale item.
        /// </summary>
        public int ProductType { get; set; }

        /// <summary>
        /// 显示名称：名称-规格 ¥单价
        /// </summary>
        public string Captiong
        {
            get
            {
                if (Product == null)
                {
                    return string.Empty;
                }
                return Product.name + (string.IsNullOrEmpty(Product.attribute6) ? "" : "-" + Product.attribute6) + "  ¥" + Product.sellPrice.ToString("0.##");
            }
        }

        public bool IsSelect
        {
            get { return isSelect; }
            set
            {
                isSelect = value;
                // A row picked without a quantity counts once.
                if (isSelect && (quantity ?? 0) <= 0)
                {
                    quantity = 1;
                    RaiseNotifyPropertyChanged("Quantity");
                }
                if (isSelect && single && searchProductViewModel != null && searchProductViewModel.AllAppointmentProducts != null)
                {
                    foreach (var other in searchProductViewModel.AllAppointmentProducts.Where(o => o != this && o.IsSelect))
                    {
                        other.IsSelect = false;
                    }
                }
                RaiseNotifyPropertyChanged("IsSelect");
                NotifyAppointmentChanged();
            }
        }

        public decimal? Quantity
        {
            get { return quantity; }
            set
            {
                quantity = value;
                RaiseNotifyPropertyChanged("Quantity");
                NotifyAppointmentChanged();
            }
        }

        /// <summary>
        /// 是否显示删除按钮
        /// </summary>
        public bool IsShowClose
        {
            get { return isShowClose; }
            set
            {
                isShowClose = value;
                RaiseNotifyPropertyChanged("IsShowClose");
            }
        }

        /// <summary>
        /// 删除该项目
        /// </summary>
        public IViewCommand CloseCommand { get; private set; }

        /// <summary>
        /// 挂到预约页面，之后的选择和数量变化会重新计算预约合计
        /// </summary>
        public void AttachAddAppointmentViewModel(AddAppointmentViewModel viewModel)
        {
            addAppointmentViewModel = viewModel;
        }

        private void Remove()
        {
            if (addAppointmentViewModel == null || !IsShowClose)
            {
                return;
            }
            var removed = (addAppointmentViewModel.CurrentProducts != null && addAppointmentViewModel.CurrentProducts.Remove(this))
                || (addAppointmentViewModel.CurrentSaleProducts != null && addAppointmentViewModel.CurrentSaleProducts.Remove(this));
            if (removed)
            {
                addAppointmentViewModel.OnAppointmentProductsChanged();
            }
        }

        /// <summary>
        /// Only a line already on the appointment page re-totals it; lines being restored or
        /// picked are counted when the page takes them.
        /// </summary>
        private void NotifyAppointmentChanged()
        {
            if (addAppointmentViewModel == null)
            {
                return;
            }
            if ((addAppointmentViewModel.CurrentProducts != null && addAppointmentViewModel.CurrentProducts.Contains(this))
                || (addAppointmentViewModel.CurrentSaleProducts != null && addAppointmentViewModel.CurrentSaleProducts.Contains(this)))
            {
                addAppointmentViewModel.OnAppointmentProductsChanged();
            }
        }
    }
}
