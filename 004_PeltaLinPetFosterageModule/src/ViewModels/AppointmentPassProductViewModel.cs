using System.Collections.Generic;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// One pass (times card) of the member in the product picker. Its items can be picked; each
    /// picked item becomes a product tied to the pass, and the pass counts as checked while it has
    /// any.
    /// </summary>
    public class AppointmentPassProductViewModel : Bindable
    {
        private List<Product> currentProducts = new List<Product>();
        private bool isSearch;
        private bool isChecked;

        public AppointmentPassProductViewModel()
        {
            ExpandCommand = new ActionCommand(obj => IsSearch = !IsSearch);
            SelectItemCommand = new ActionCommand(obj => ToggleItem(obj as CustomerPassProductItem));
        }

        public CustomerPassProduct CustomerPassProduct { get; set; }

        public long CustomerPassProductUid { get; set; }

        public Customer CurrentCustomer { get; set; }

        public PassProduct PassProductModel { get; set; }

        public long PassProductUid { get; set; }

        /// <summary>
        /// 剩余次数
        /// </summary>
        public decimal? Times { get; set; }

        public List<CustomerPassProductItem> CustomerPassProductItems { get; set; }

        /// <summary>
        /// 套餐次卡对应的套餐UID
        /// </summary>
        public long? ComboUId { get; set; }

        public string PassName
        {
            get { return PassProductModel == null ? string.Empty : PassProductModel.Name; }
        }

        /// <summary>
        /// 已选的次卡项目
        /// </summary>
        public List<Product> CurrentProducts
        {
            get { return currentProducts; }
            set
            {
                currentProducts = value ?? new List<Product>();
                RaiseNotifyPropertyChanged("CurrentProducts");
            }
        }

        /// <summary>
        /// 是否展开项目
        /// </summary>
        public bool IsSearch
        {
            get { return isSearch; }
            set { isSearch = value; RaiseNotifyPropertyChanged("IsSearch"); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; RaiseNotifyPropertyChanged("IsChecked"); }
        }

        public IViewCommand ExpandCommand { get; private set; }

        public IViewCommand SelectItemCommand { get; private set; }

        /// <summary>
        /// Picking an item adds its product (marked with this pass) once; picking it again takes
        /// it off. Items with no times left cannot be picked.
        /// </summary>
        private void ToggleItem(CustomerPassProductItem item)
        {
            if (item == null)
            {
                return;
            }
            var products = CurrentProducts.ToList();
            var picked = products.FirstOrDefault(o => o.uId == item.productUid);
            if (picked != null)
            {
                products.Remove(picked);
            }
            else if ((item.availableTimes ?? Times ?? 0) > 0)
            {
                var product = ObjectsContainer.GetObject<IProductRepository>(false).GetProductByUId(item.productUid);
                if (product != null)
                {
                    products.Add(new Product
                    {
                        uId = product.uId,
                        name = product.name,
                        barcode = product.barcode,
                        pinyin = product.pinyin,
                        attribute6 = product.attribute6,
                        sellPrice = product.sellPrice,
                        noStock = product.noStock,
                        optionQuantity = item.optionQuantity,
                        CustomerPassProductUid = CustomerPassProductUid
                    });
                }
            }
            CurrentProducts = products;
            IsChecked = products.Any();
        }
    }
}
