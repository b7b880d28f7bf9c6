using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.PetFosterageModule;
using PeltaLin.PetFosterageModule.ViewModels;
using PosTouch;
using PosTouch.DAL;
using Xunit;
using static PeltaLin.Tests.PetFosterage.PetFosterageFixture;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>A stay as the module's opener sets it up from a board, its checks before saving, the
    /// deposit at the client's cashier. (The page's commands also touch the WPF window, which Mono lacks, so the
    /// checks they run are called directly.)</summary>
    [Collection("pos client services")]
    public class StayTests
    {
        private static readonly DateTime Day = DateTime.Today.AddDays(10);
        private static readonly RestaurantTable C1 = new RestaurantTable { UId = 1001, Name = "C1", RestaurantAreaUId = 101 };

        /// <summary>The member services as the server answers them: a search hands back the member alone, its pets
        /// come with its attached info.</summary>
        private class ServerMemberServices : CustomerServices, ICustomerServices
        {
            List<Customer> ICustomerServices.SearchCustomers(string key, out string errorMessage)
            {
                return SearchCustomers(key, out errorMessage).Select(c => new Customer { UId = c.UId, Name = c.Name, Tel = c.Tel }).ToList();
            }
        }

        public StayTests()
        {
            var members = new ServerMemberServices();
            members.Customers.Add(new Customer
            {
                UId = 9001, Name = "张三", Tel = "13900009001",
                AttachedInfoResult = new CustomerAttachedInfo
                {
                    customerPets = new List<CustomerPet> { new CustomerPet { uid = 71, petName = "咪咪", petSex = 2, petType = 1 } },
                    customerPassProducts = new List<CustomerPassProduct>
                    {
                        new CustomerPassProduct
                        {
                            Uid = 31, PassProductUid = 3, AvailableTimes = 5, BelongPassProduct = new PassProduct { Name = "洗澡卡" },
                            customerPassProductItems = new List<CustomerPassProductItem> { new CustomerPassProductItem { customerPassProductUid = 31, productUid = 503, productName = "洗澡", availableTimes = 5 } }
                        }
                    }
                }
            });
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => members);
        }

        private static AppointmentModel SavedStay()
        {
            var stay = Stay(7, 1001, 101, Day.AddHours(12), Day.AddDays(2).AddHours(12), "张三", 9001, "咪咪");
            stay.serviceObjectEntityKey = "71";
            stay.prepayAount = 100m;
            stay.remarks = "每天梳毛";
            stay.products.Add(new AppointmentProduct(601, 1) { productType = 2, ProductName = "猫粮", sellPrice = 15m });
            return stay;
        }

        private static AddAppointmentViewModel Open(RestaurantTable table, AppointmentModel stay)
        {
            return ModuleMain.CreateAppointmentViewModel(table, stay, Day, AppointmentServices.Appointments.ToList());
        }

        private static object Call(AddAppointmentViewModel stay, string method, params object[] args)
        {
            return typeof(AddAppointmentViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(stay, args);
        }

        [Fact]
        public void ANewStayIsCheckedBeforeSaving()
        {
            Reset(SavedStay());
            var stay = Open(null, null);
            stay.ShowCustomerNumber = "13900001111";
            stay.ShowCustomerName = "钱七";
            Func<string> check = () => (bool)Call(stay, "isValidate") ? "ok" : ViewController.Current.Messages.Last();

            Assert.Equal("未选择商品,请添加商品！", check());
            stay.CurrentProducts = new ObservableCollection<AppointmentProductViewModel>();
            var line = new AppointmentProductViewModel(ProductRepository.Products.First(o => o.uId == 501), null, false, stay);
            stay.CurrentProducts.Add(line);
            line.IsSelect = true;
            line.Quantity = 2;
            Assert.Equal(120m, stay.TotalAount);

            Assert.Equal("请选择寄养房间", check());
            stay.SelectedPetFosterageTableUid = 1002;
            Assert.Equal("请选择寄养宠物", check());
            stay.PetFosteragePetName = "豆豆";
            stay.AppointmentEndTime = stay.AppointmentTime;
            Assert.Equal("预约的开始时间大于结束时间,请重新选择！", check());
            stay.AppointmentEndTime = Day.AddDays(1).AddHours(12);
            stay.SelectedPetFosterageTableUid = 1001;
            Assert.Equal("该寄养房间在所选时间段已有预约，请重新选择！", check());
            stay.SelectedPetFosterageTableUid = 1002;
            Assert.Equal("ok", check());
            Assert.Equal(Day.AddHours(12), stay.AppointmentTime);
        }

        [Fact]
        public void PosTouchTakesThePetShopEditionFromTheOwnerSoAStayLoadsTheMembersPets()
        {
            // The signed-in owner in the client's folder is a pet shop (type 宠物服务).
            var appPath = PosClientContext.ApplicationPath;
            var folder = Path.Combine(Path.GetTempPath(), "owner-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "PosDB"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "PosDB", "posDB.db")))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE owner (account TEXT, UserId TEXT, type INTEGER); INSERT INTO owner VALUES ('demo-store', '10001', @type)", connection)
                    { Parameters = { new SQLiteParameter("@type", (int)IndustryVersion.宠物服务) } }.ExecuteNonQuery();
            }
            PosClientContext.ApplicationPath = folder;
            PosClientContext.IndustryVersion = IndustryVersion.None_n2;
            try
            {
                new PosTouchHost().Start();
                var stay = Open(null, null);
                stay.ShowCustomerNumber = "13900009001";
                stay.SearchCustomerCommand.Execute(null);

                Assert.Equal(new[] { "咪咪" }, stay.DicCustomerPets?.Select(o => o.Description));
            }
            finally
            {
                PosClientContext.ApplicationPath = appPath;
                PosClientContext.IndustryVersion = IndustryVersion.宠物服务;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ANewStayTakesTheGuiderTheClientsGuideWindowGave()
        {
            // The save stores GuiderUid as the stay's guider (beReservedorUid); it also closes the WPF window, so
            // Mono cannot run it.
            Reset();
            var stay = Open(null, null);
            stay.GuiderOpenCommand.Execute(null);

            Assert.Equal(new object[] { 11L, "小王" }, new object[] { stay.GuiderUid, stay.GuiderName });
        }

        [Fact]
        public void TheClientsCashierTakesTheDepositOnly()
        {
            Reset();
            var stay = SavedStay();
            stay.appointAmount = 135m;

            Assert.True(CashierDeposit.Pay(stay, null, out var msg), msg);

            var deposit = Assert.IsType<AppointmentDepositPaymentCaculateContext>(CashierDeposit.LastContext);
            Assert.Equal(new[] { 100m, 135m }, new[] { deposit.PayableAmount, deposit.OrderAmount });
            Assert.False(deposit.SetUseCoupons(new CouponCost[0], out _, out msg));
            Assert.True(AppointmentService.IsExist(7));
        }

        [Fact]
        public void ASavedStayOpensInViewModeWithItsMemberPetAndLines()
        {
            Reset(SavedStay());
            var saved = SavedStay();
            var stay = Open(C1, saved);

            Assert.Equal("寄养详情", stay.PageTitle);
            Assert.Equal(new[] { "张三", "咪咪", "英短", "2" }, new[] { stay.CurrentCustomer.Name, stay.PetFosteragePetName, stay.PetFosteragePetTypeName, stay.PetFosteragePetSex });
            Assert.Equal(2m, stay.CurrentProducts.Single().Quantity);
            Assert.Equal("猫粮", stay.CurrentSaleProducts.Single().Product.name);
            Assert.False(stay.CanEditAppointment);

            stay.BeginPetFosterageEditCommand.Execute(null);
            // With a deposit taken, the service lines stay locked; sale lines can change.
            Assert.Equal(new[] { false, true }, new[] { stay.CurrentProducts[0].IsShowClose, stay.CurrentSaleProducts[0].IsShowClose });
            stay.Remark = "改过";
            stay.CancelPetFosterageEditCommand.Execute(null);
            Assert.Equal("每天梳毛", stay.Remark);
            Assert.True(stay.IsPetFosterageViewMode);

            // A top-up while editing is sent to the PeltaLin API and raises the deposit (the save that sends it
            // closes the WPF window).
            stay.BeginPetFosterageEditCommand.Execute(null);
            stay.SupplementPrepayAmount = 50m;
            Assert.True((bool)Call(stay, "AddSupplementPrepayAmount", saved, null));
            Assert.Equal(new decimal?[] { 150m, 150m, null }, new[] { stay.PrepayAount, AppointmentServices.Appointments.Single().prepayAount, stay.SupplementPrepayAmount });
        }

        [Fact]
        public void ThePickerPagesFiltersAndTakesPassItems()
        {
            var products = Enumerable.Range(1, 25).Select(o => new Product { uId = 700 + o, name = "项目" + o, sellPrice = o }).ToList();
            var chosen = new AppointmentProductViewModel(products[0], null, false) { IsSelect = true, Quantity = 3 };
            var member = ObjectsContainer.GetObject<ICustomerServices>().QueryCustomerByUid(9001, 1).data;
            var picker = new AppointmentSearchProductViewModel(member, true, null, new List<AppointmentProductViewModel> { chosen }, products, false);

            picker.EnsureFirstPageProductsBound();
            Assert.Equal(10, picker.AppointmentProducts.Count);
            Assert.Equal(3m, picker.AppointmentProducts[0].Quantity);
            picker.AddProduct();
            Assert.Equal(20, picker.AppointmentProducts.Count);
            picker.SearchNo = "项目2";
            Assert.Equal(new[] { "项目2", "项目20", "项目21", "项目22", "项目23", "项目24", "项目25" }, picker.AppointmentProducts.Select(o => o.Product.name));

            // Single choice: picking one drops the other.
            picker.AppointmentProducts[1].IsSelect = true;
            Assert.Equal(new[] { "项目20" }, picker.AllAppointmentProducts.Where(o => o.IsSelect).Select(o => o.Product.name));
            Assert.Equal(1m, picker.AppointmentProducts[1].Quantity);

            var pass = picker.AppointmentPassProducts.Single();
            pass.SelectItemCommand.Execute(pass.CustomerPassProductItems.Single());
            Assert.True(pass.IsChecked);
            Assert.Equal(new long?[] { 31 }, pass.CurrentProducts.Select(o => o.CustomerPassProductUid));
            pass.SelectItemCommand.Execute(pass.CustomerPassProductItems.Single());
            Assert.False(pass.IsChecked);
        }
    }
}
