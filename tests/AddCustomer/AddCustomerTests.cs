using System;
using System.Linq;
using PeltaLin.AddCustomerModule;
using PeltaLin.AddCustomerModule.ViewModels;
using PeltaLin.Core;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PosTouch;
using Xunit;

namespace PeltaLin.Tests.AddCustomer
{
    /// <summary>
    /// The add-customer module (008). Its pages are WPF, which Mono cannot run; the view models behind
    /// them run here against the client's services.
    /// </summary>
    [Collection("pos client services")]
    public class AddCustomerTests
    {
        private readonly CustomerServices services = new CustomerServices();

        public AddCustomerTests()
        {
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => services);
            InstanceFactory.Current.MapDelegate<ICustomerBabyServices>(() => new CustomerBabyServices());
            CustomerBabyServices.Babies.Clear();
            CustomerBabyServices.DriedMilkBrands.Clear();
            CustomerBabyServices.PaperDiaperBrands.Clear();
            CustomerBabyServices.DriedMilkBrands.AddRange(new[] { new CustomerBabyTag { Uid = 11, Name = "M1" }, new CustomerBabyTag { Uid = 12, Name = "M2" } });
            CustomerBabyServices.PaperDiaperBrands.Add(new CustomerBabyTag { Uid = 21, Name = "D1" });
        }

        [Fact]
        public void OnAppLoadedTheModuleRegistersTheBabyServices()
        {
            InstanceFactory.Current.MapDelegate<ICustomerBabyServices>(() => null);
            var host = new PosTouchHost();
            host.Load(new[] { typeof(ModuleMain).Assembly.Location });
            var module = host.Loaded.OfType<ModuleMain>().Single();
            try
            {
                host.Start();
                Assert.IsType<CustomerBabyServices>(InstanceFactory.Current.GetInstance<ICustomerBabyServices>());
            }
            finally
            {
                // The module's add-customer screens are WPF: later starts of other tests' hosts must not subscribe them again.
                new ApplicationEvent().RemoveEventHandler(module.InitModuleConfig);
                AddCustomerModuleEvent.Current.RemoveEventHandler((Action<AddCustomerModuleArgs>)Delegate.CreateDelegate(typeof(Action<AddCustomerModuleArgs>), module, "NotifyAddCustomerEvent"));
            }
        }

        [Fact]
        public void TheNewMemberIsSavedWithItsBabyAndBrandsHandedBackAndSentToRecharge()
        {
            // As ModuleMain fills the form from the event.
            var vm = new AddCustomerViewModel { GotoRechargeCustomer = true, CustomerNumber = "13800000001", CustomerTel = "13800000001", CustomerName = "13800000001" };
            vm.CustomerName = "李四";
            vm.IsFemale = true;
            vm.SetDate("Birthday", new DateTime(1990, 5, 6));
            vm.IsBoy = true;
            vm.DriedMilks.Single(b => b.Uid == 12).SelectCommand.Execute(null);
            vm.PaperDiapers.Single().SelectCommand.Execute(null);
            vm.PaperDiapers.Single().SelectCommand.Execute(null);
            vm.DriedMilks.Single(b => b.Uid == 11).SelectCommand.Execute(null);
            Customer recharged = null;
            Action<RequestRechargeArgs> onRecharge = args => recharged = args.Customer;
            new RequestRechargeEvent().AddEventHandler(onRecharge);
            try
            {
                Assert.True(vm.Save());
            }
            finally
            {
                new RequestRechargeEvent().RemoveEventHandler(onRecharge);
            }

            var saved = services.Customers.Single();
            Assert.Same(saved, vm.CurrentCustomer);
            Assert.Same(saved, recharged);
            Assert.Equal(new object[] { "13800000001", "李四", "13800000001", 0, new DateTime(1990, 5, 6) },
                         new object[] { saved.Number, saved.Name, saved.Tel, saved.Sex, saved.Birthday });
            var baby = CustomerBabyServices.Babies.Single();
            Assert.Equal(saved.UId, baby.CustomerUid);
            Assert.Equal(1, baby.Sex);
            Assert.Equal(new long[] { 11, 12 }, baby.TagUids.OrderBy(u => u));
            Assert.Empty(services.KinShips);
        }

        [Fact]
        public void AFormWithoutNameOrWithACardNumberTakenIsRefusedAndNothingHandedBack()
        {
            services.Customers.Add(new Customer { UId = 5, Number = "8001", Name = "王五" });
            var vm = new AddCustomerViewModel { CustomerNumber = "8001" };
            vm.IsBoy = true;
            Assert.False(vm.Save());
            Assert.NotNull(vm.ErrorMessage);

            vm.CustomerName = "赵六";
            Assert.False(vm.Save());
            Assert.Equal("会员卡号已存在", vm.ErrorMessage);
            Assert.Null(vm.CurrentCustomer);
            Assert.Single(services.Customers);
            Assert.Empty(CustomerBabyServices.Babies);
        }

        [Fact]
        public void AFamilyRelationIsSavedForTheCurrentMemberAndNeedsAName()
        {
            var member = new Customer { UId = 7, Number = "8007", Name = "孙七" };
            var vm = new AddCustomerKinshipViewModel(null) { Customer = member, Relation = "女儿" };
            Assert.False(vm.SaveKinShip());
            Assert.Empty(services.KinShips);

            vm.Name = "孙小七";
            vm.IsFemale = true;
            Assert.True(vm.SaveKinShip());
            var kin = services.KinShips.Single();
            Assert.Equal(new object[] { 7L, "孙小七", "女儿", 0 }, new object[] { kin.CustomerUid, kin.Name, kin.Relation, kin.Sex });
        }

        [Fact]
        public void ACardReadIsSearchedAndAFoundMemberStopsTheReader()
        {
            services.Customers.Add(new Customer { UId = 8, Number = "C008", Name = "周八" });
            int stops = 0;
            var vm = new CustomerSelectViewModel { StopCardReaderReadingCallback = () => stops++ };

            Assert.False(vm.SearchCustomByCardReader("C999"));
            Assert.Equal(0, stops);
            Assert.Null(vm.SelectedCustomer);

            Assert.True(vm.SearchCustomByCardReader("C008"));
            Assert.Equal("C008", vm.Keyword);
            Assert.Equal(8, vm.SelectedCustomer.UId);
            Assert.Equal(1, stops);
        }
    }
}
