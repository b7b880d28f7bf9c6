/*
 * Builds the state of a product picker used for appointments. The constructor loads products,
 * either the ones passed in or the repository's appointment products. It narrows them to an
 * appointment plan's products and may keep only noStock == 1 items. It then restores earlier
 * selections and, when a customer is given, builds that customer's pass products. The visible list
 * AppointmentProducts is paged through the shared pageIndex: EnsureFirstPageProductsBound or
 * SearchNo fills the first page, and AddProduct appends further pages of pageCount items.
 * SureCommand and BackCommand close the hosting window with DialogResult true or false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Appointment;
using PeltaLin.Domain.DataBase;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Product;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Extensions;
using PeltaLin.UIKit.Controls;
using PeltaLin.UIKit.ViewModels;
using PosTouch;
using PosTouch.DAL;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class AppointmentSearchProductViewModel : Bindable
    {
        /// <summary>
        /// Set by the caller after construction; while it is null, SureCommand and BackCommand
        /// leave the window open.
        /// </summary>
        public INavigationWindowService navigationWindowService { get; set; }

        /// <summary>
        /// Full candidate list after all constructor filtering; AppointmentProducts only ever shows
        /// a prefix of it, or a prefix of its search matches.
        /// </summary>
        public List<AppointmentProductViewModel> AllAppointmentProducts;
        /// <summary>
        /// Pages currently shown, so the visible count is pageCount * pageIndex, e.g. pageIndex 3
        /// shows up to 30 items; SearchNo resets it to 1 and AddProduct raises it.
        /// </summary>
        public int pageIndex = 1;
        /// <summary>
        /// Makes EnsureFirstPageProductsBound a one-shot; later calls keep whatever list paging or
        /// searching has built.
        /// </summary>
        private bool firstPageProductsBound;
        private string searchNo;
        private ObservableCollection<AppointmentProductViewModel> appointmentProducts;
        private ObservableCollection<AppointmentPassProductViewModel> appointmentPassProducts;
        private bool isShowPassProduct;
        private bool isShowProduct;
        private const int pageCount = 10;
        /// <summary>
        /// Size of AllAppointmentProducts taken once at the end of the constructor; AddProduct
        /// compares it with the shown count to decide whether another page exists.
        /// </summary>
        private int sourceCount;

        /// <summary>
        /// sourceProducts replaces the repository query, single is handed to every item view model,
        /// and selectProducts restores earlier picks. AppointmentProducts is left null here, so the
        /// list shows nothing until EnsureFirstPageProductsBound runs or SearchNo is set.
        /// </summary>
        public AppointmentSearchProductViewModel(Customer customer = null, bool single = false, long? appointmentPlanUid = null, List<AppointmentProductViewModel> selectProducts = null, IEnumerable<Product> sourceProducts = null, bool filterServiceProduct = true)
        {
            if (customer != null)
            {
                // Pass products are built first so the restore step below can mark them.
                InitPassProduct(customer);
            }
            var repository = ObjectsContainer.GetObject<IProductRepository>(false);
            var sourceProductsList = sourceProducts ?? repository.GetProductForAppointment();
            // A null result from the repository becomes an empty list, so the later steps never
            // see null products.
            var products = (sourceProductsList != null ? sourceProductsList.ToList() : new List<Product>());
            if (appointmentPlanUid.HasValue)
            {
                var appointmentPlanRepository = ObjectsContainer.GetObject<IAppointmentPlanRepository>(false);
                var appointmentPlanProducts = appointmentPlanRepository.GetAppointmentPlanProduct(appointmentPlanUid ?? 0);
                // An appointment plan with no products applies no filter, so every product stays.
                if(appointmentPlanProducts.Count() > 0) {
                    products = products.Where(o => appointmentPlanProducts.Contains(o.uId)).ToList();
                }
            }
            // When filterServiceProduct is false, or the industry version is one of the five
            // listed, every product is kept; otherwise only products with noStock == 1 are kept.
            if(!filterServiceProduct || PosClientContext.IndustryVersion==IndustryVersion.Pet || PosClientContext.IndustryVersion == IndustryVersion.Pet_FC || PosClientContext.IndustryVersion == IndustryVersion.Default || PosClientContext.IndustryVersion == IndustryVersion.Dog) 
            {
                //首客选择服务对象的时候要查出所有商品。服务产品，，产品，套餐 一起添加到预约对象服务里面
                AllAppointmentProducts = products.Select(o => new AppointmentProductViewModel(o, this, single)).ToList();
            }
            else 
            {
                AllAppointmentProducts = products.Where(o => o.noStock == 1).Select(o => new AppointmentProductViewModel(o, this, single)).ToList();
            }
            if (selectProducts != null && selectProducts.Any())
            {
                foreach (var product in AllAppointmentProducts)
                {
                    // A product counts as selected only if a selected entry with the same uId
                    // exists that is not tied to a customer pass product; with duplicate entries
                    // the first one supplies the quantity.
                    var selectProduct = selectProducts.FirstOrDefault(o => o.Product.uId == product.Product.uId && o.IsSelect&&!o.CustomerPassProductUid.HasValue);
                    if (selectProduct != null)
                    {
                        product.IsSelect = true;
                        product.Quantity = selectProduct.Quantity;
                    }
                }
                if (AppointmentPassProducts != null && AppointmentPassProducts.Any())
                {
                    foreach (var passProduct in AppointmentPassProducts)
                    {
                        // Each pass product gets the selected products whose
                        // CustomerPassProductUid matches its own; a pass product with at least one
                        // match is marked searched and checked.
                        passProduct.CurrentProducts =
                            selectProducts.Where(
                                o => o.Product.CustomerPassProductUid == passProduct.CustomerPassProductUid && o.IsSelect).
                                Select(o => o.Product).ToList();
                        if(passProduct.CurrentProducts.Any())
                        {
                            passProduct.IsSearch = true;
                            passProduct.IsChecked=true;
                        }
                    }
                }
            }
            sourceCount = AllAppointmentProducts != null ? AllAppointmentProducts.Count() : 0;
            // Opens on the plain product tab by setting IsShowProduct and clearing
            // IsShowPassProduct.
            ProductCommand.Execute(null);
        }

        #region 首次首页数据时再将List<AppointmentProductViewModel> 转换成 AppointmentProducts，进而转换成ObservableCollection<AppointmentProductViewModel>
        /// <summary>
        /// Fills AppointmentProducts with the first pageCount * pageIndex items, normally 10.
        /// AddProduct appends to that collection, so this method or SearchNo must run first.
        /// </summary>
        public void EnsureFirstPageProductsBound()
        {
            if (firstPageProductsBound)
            {
                return;
            }

            firstPageProductsBound = true;
            if (AllAppointmentProducts == null)
            {
                AppointmentProducts = new ObservableCollection<AppointmentProductViewModel>();
            }
            else
            {
                AppointmentProducts =
                    new ObservableCollection<AppointmentProductViewModel>(
                        AllAppointmentProducts.Take(pageCount * pageIndex));
            }
        }
        #endregion
        /// <summary>
        /// Clears the visible list and closes the window with DialogResult false; each read of the
        /// property creates a new command.
        /// </summary>
        public IViewCommand BackCommand
        {
            get
            {
                return
                    new ActionCommand(obj =>
                                      {
                                          AppointmentProducts = null;
                                          if (null != navigationWindowService)
                                          {
                                              navigationWindowService.CurrentWindow.DialogResult = false;
                                              navigationWindowService.CloseWindow();
                                          }
                                      });
            }
        }

        /// <summary>
        /// Always replaces AppointmentPassProducts with a new collection, which stays empty when
        /// the customer has no pass products. A pass product with no items and PassProductType 1
        /// gets its items from the global combo list.
        /// </summary>
        private void InitPassProduct(Customer customer)
        {
            var customerPassProducts = PosTouch.CustomerPassProductManager.GetAllPassProductOfCustomer(customer.UId,true);
            AppointmentPassProducts = new ObservableCollection<AppointmentPassProductViewModel>();
            if (customerPassProducts != null && customerPassProducts.Count > 0)
            {
                foreach (var customerPassProduct in customerPassProducts)
                {
                    var model = new AppointmentPassProductViewModel();
                    model.CustomerPassProduct = customerPassProduct;
                    model.CustomerPassProductUid = customerPassProduct.Uid;
                    model.CurrentCustomer = customer;
                    model.PassProductModel = customerPassProduct.BelongPassProduct;
                    model.PassProductUid = customerPassProduct.PassProductUid;
                    model.Times = customerPassProduct.AvailableTimes;
                    model.CustomerPassProductItems = customerPassProduct.customerPassProductItems;
                    if (model.CustomerPassProductItems.Count == 0) 
                    {
                        if (customerPassProduct.BelongPassProduct.PassProductType == 1) 
                        {
                            var productList = new List<Product>();
                            if (GlobalProperty.CURRENTCOMBOGROPRODUCTLIST != null && GlobalProperty.CURRENTCOMBOGROPRODUCTLIST.Count > 0)
                            {
                                foreach (var combo in GlobalProperty.CURRENTCOMBOGROPRODUCTLIST)
                                {
                                    // A combo matches when its supplierUId equals the pass
                                    // product's PromotionRuleUid; if several match, the last one
                                    // wins because productList and ComboUId are overwritten on
                                    // each match.
                                    if (combo.supplierUId == customerPassProduct.BelongPassProduct.PromotionRuleUid)
                                    {
                                        Dictionary<long, string> prInfo = null;
                                        productList = ProductService.GetProductListByCombos(combo.uId,out prInfo);
                                        model.ComboUId = combo.uId;
                                    }
                                }
                            }
                            // If no combo matched, or it had no products, the pass product keeps
                            // its empty item list.
                            if (productList.Count > 0)
                            {
                                model.CustomerPassProductItems = new List<CustomerPassProductItem>();
                                foreach(var p in productList)
                                {
                                    var item = new CustomerPassProductItem();
                                    // Every generated item gets the pass product's available
                                    // times, uid and pass product uid, plus the product's own
                                    // name, uid and option quantity.
                                    item.availableTimes = customerPassProduct.AvailableTimes;
                                    item.customerPassProductUid = customerPassProduct.Uid;
                                    item.passProductUid = customerPassProduct.PassProductUid;
                                    item.productName = p.name;
                                    item.productUid = p.uId;
                                    item.optionQuantity = p.optionQuantity;
                                    model.CustomerPassProductItems.Add(item);
                                }
                            }
                        }
                    }
                    AppointmentPassProducts.Add(model);
                }
            }
        }

        /// <summary>
        /// True only when a customer was passed to the constructor and has at least one pass
        /// product.
        /// </summary>
        public bool HasPassProduct
        {
            get
            {
                return AppointmentPassProducts != null && AppointmentPassProducts.Any();
            }
        }

        /// <summary>
        /// Closes the window with DialogResult true; unlike BackCommand it leaves
        /// AppointmentProducts intact.
        /// </summary>
        public IViewCommand SureCommand
        {
            get
            {
                return
                    new ActionCommand(obj =>
                                      {
                                          if (null != navigationWindowService)
                                          {
                                              navigationWindowService.CurrentWindow.DialogResult = true;
                                              navigationWindowService.CloseWindow();
                                          }
                                      });
            }
        }

        /// <summary>
        /// Every assignment resets paging to page 1 and rebuilds the list. Empty or null text shows
        /// the first pageCount products. Other text keeps products whose barcode, name or pinyin
        /// contains it as a case-sensitive substring, with null fields treated as empty; e.g. "ab"
        /// matches pinyin "xab".
        /// </summary>
        public string SearchNo
        {
            get { return searchNo; }
            set
            {
                searchNo = value;
                pageIndex = 1;
                if (string.IsNullOrEmpty(searchNo))
                {
                    AppointmentProducts =
                        new ObservableCollection<AppointmentProductViewModel>(
                            AllAppointmentProducts.Take(pageCount * pageIndex));
                }
                else
                {
                    AppointmentProducts =
                        new ObservableCollection<AppointmentProductViewModel>(
                            AllAppointmentProducts.Where(o =>
                                                         (o.Product?.barcode ?? "").Contains(searchNo) ||
                                                         (o.Product?.name ?? "").Contains(searchNo) ||
                                                         (o.Product?.pinyin ?? "").Contains(searchNo)).Take(pageCount * pageIndex));

                }
                RaiseNotifyPropertyChanged("SearchNo");
            }
        }

        public ObservableCollection<AppointmentProductViewModel> AppointmentProducts
        {
            get { return appointmentProducts; }
            set
            {
                appointmentProducts = value;
                RaiseNotifyPropertyChanged("AppointmentProducts");
            }
        }

        public ObservableCollection<AppointmentPassProductViewModel> AppointmentPassProducts
        {
            get { return appointmentPassProducts; }
            set
            {
                appointmentPassProducts = value;
                RaiseNotifyPropertyChanged("AppointmentPassProducts");
            }
        }

        public bool IsShowPassProduct
        {
            get { return isShowPassProduct; }
            set { isShowPassProduct = value; RaiseNotifyPropertyChanged("IsShowPassProduct"); }
        }

        public bool IsShowProduct
        {
            get { return isShowProduct; }
            set { isShowProduct = value; RaiseNotifyPropertyChanged("IsShowProduct"); }
        }

        /// <summary>
        /// Switches to the pass product tab; the two visibility flags are always set as opposite
        /// values.
        /// </summary>
        public IViewCommand PassProductCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    IsShowPassProduct = true;
                    IsShowProduct = false;
                });
            }
        }

        public IViewCommand ProductCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    IsShowPassProduct = false;
                    IsShowProduct = true;
                });
            }
        }

        /// <summary>
        /// Appends the next page while sourceCount exceeds the shown count. E.g. with sourceCount
        /// 25: at pageIndex 1 it adds items 10–19, at pageIndex 2 it adds 20–24, and at pageIndex 3
        /// the check 25 &gt; 30 fails, so nothing happens. In search mode it skips the same number
        /// of matches already shown.
        /// </summary>
        public void AddProduct()
        {
            if (sourceCount > pageCount * pageIndex)
            {
                if (string.IsNullOrEmpty(searchNo))
                {
                    AppointmentProducts.AddRange(
                        AllAppointmentProducts.Skip(pageCount * pageIndex).Take(pageCount));
                }
                else
                {
                    AppointmentProducts.AddRange(AllAppointmentProducts.Where(o =>
                 (o.Product?.barcode ?? "").Contains(searchNo) ||
                 (o.Product?.name ?? "").Contains(searchNo) ||
                 (o.Product?.pinyin ?? "").Contains(searchNo)).Skip(pageCount * pageIndex).Take(pageCount));

                }
                pageIndex++;
            }
        }
    }
}
