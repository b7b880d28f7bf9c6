using System;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.CustomerHistoryModule;
using PeltaLin.CustomerHistoryModule.ViewModels;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PosTouch;
using Xunit;

namespace PeltaLin.Tests.CustomerHistory
{
    /// <summary>
    /// The customer history module (009). Its windows are WPF, which Mono cannot run; the view models
    /// behind them run here against the client's services.
    /// </summary>
    [Collection("pos client services")]
    public class CustomerHistoryTests
    {
        private static readonly DateTime Day = new DateTime(2026, 3, 1);
        private readonly CustomerServices services = new CustomerServices();
        private readonly Customer customer = new Customer { UId = 9001, Name = "张三", Number = "9001" };

        public CustomerHistoryTests()
        {
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => services);
            InstanceFactory.Current.MapDelegate<ISystemSettingRepository>(() => new SystemSettingRepository());
        }

        [Fact]
        public void OnStartupFinishedTheModuleInstallsItsWaitDialogForTheClient()
        {
            var before = WaitingWorkerThread.LockForWPFFunc;
            var host = new PosTouchHost();
            host.Load(new[] { typeof(ModuleMain).Assembly.Location });
            var module = host.Loaded.OfType<ModuleMain>().Single();
            try
            {
                host.Start();
                Assert.Equal("PeltaLin.CustomerHistoryModule.Common.WaitingWorkerThreadEx", WaitingWorkerThread.LockForWPFFunc.Method.DeclaringType.FullName);
            }
            finally
            {
                // The module's dialog is WPF: later starts of other tests' hosts must not install it again.
                new ApplicationEvent().RemoveEventHandler((Action<ApplicationEventArgs>)Delegate.CreateDelegate(typeof(Action<ApplicationEventArgs>), module, "InitModuleConfig"));
                WaitingWorkerThread.LockForWPFFunc = before;
            }
        }

        [Fact]
        public void TheRechargesPageAsTheListScrollsAndTheStartDateFilters()
        {
            for (int i = 0; i < 45; i++)
            {
                services.RechargeLogs.Add(new CustomerRechargeLog { UId = i + 1, CustomerUid = customer.UId, DateTime = Day.AddDays(i), RechargeMoney = 100 });
            }
            services.RechargeLogs.Add(new CustomerRechargeLog { UId = 99, CustomerUid = 1, DateTime = Day });

            var vm = new CustomerRechargeHistoryViewModel(customer);
            Assert.Empty(vm.RechargeLogs);
            vm.IsRecharge = true;
            Assert.Equal(20, vm.RechargeLogs.Count);
            Assert.Equal(45, vm.RechargeLogs[0].UId);
            vm.SearchNext();
            vm.SearchNext();
            vm.SearchNext();
            Assert.Equal(Enumerable.Range(1, 45).Reverse().Select(i => (long)i), vm.RechargeLogs.Select(l => l.UId));
            Assert.False(vm.HasMore);

            vm.StartDateTime = Day.AddDays(40);
            Assert.Equal(new long[] { 45, 44, 43, 42, 41 }, vm.RechargeLogs.Select(l => l.UId));
        }

        [Fact]
        public void TheTicketsPageByTicketAndShowEachProductLineUnderItsTicketsHead()
        {
            for (int i = 0; i < 12; i++)
            {
                var ticket = new CustomerTicket { UId = i + 1, CustomerUid = customer.UId, Sn = "T" + (i + 1), DateTime = Day.AddDays(i) };
                ticket.Items.Add(new CustomerTicketItem { ProductName = "A", ProductImagePath = "a.png" });
                ticket.Items.Add(new CustomerTicketItem { ProductName = "B" });
                services.Tickets.Add(ticket);
            }

            var vm = new HistoryTicketsViewModel(customer);
            vm.IsTicket = true;
            Assert.Equal(20, vm.TicketItems.Count);
            Assert.Equal(new[] { "T12", "T12", "T11" }, vm.TicketItems.Take(3).Select(t => t.Sn));
            Assert.Equal(new[] { true, false, true }, vm.TicketItems.Take(3).Select(t => t.IsFirstOfTicket));
            Assert.Equal("a.png", vm.TicketItems[0].ProductImagePath);
            Assert.True(vm.HasMore);
            vm.queryNextTicketDataHistory();
            Assert.Equal(24, vm.TicketItems.Count);
            Assert.False(vm.HasMore);
        }

        [Fact]
        public void TheTicketColumnsChosenAreSavedAndNoneIsRefused()
        {
            var settings = new CustomerTicketHistorySettingsViewModel();
            Assert.True(settings.ShowProductImage && settings.ShowProductBarcode && settings.ShowGuider && settings.ShowPayMethod);
            settings.ShowProductImage = false;
            settings.ShowGuider = false;
            Assert.True(settings.SaveSettings());

            var reopened = new CustomerTicketHistorySettingsViewModel();
            Assert.Equal(new[] { false, true, false, true },
                         new[] { reopened.ShowProductImage, reopened.ShowProductBarcode, reopened.ShowGuider, reopened.ShowPayMethod });

            reopened.ShowProductBarcode = false;
            reopened.ShowPayMethod = false;
            Assert.False(reopened.SaveSettings());
            Assert.NotNull(reopened.ErrorMessage);
            Assert.True(new CustomerTicketHistorySettingsViewModel().ShowProductBarcode);
        }

        [Fact]
        public void SelectorStyle1ShowsTheMembersPaidUpgradesNewestFirst()
        {
            services.PayUpgradeLogs.Add(new CustomerPayUpgradeLog { UId = 1, CustomerUid = customer.UId, DateTime = Day, NewCategoryName = "银卡" });
            services.PayUpgradeLogs.Add(new CustomerPayUpgradeLog { UId = 2, CustomerUid = customer.UId, DateTime = Day.AddDays(9), NewCategoryName = "金卡" });
            services.PayUpgradeLogs.Add(new CustomerPayUpgradeLog { UId = 3, CustomerUid = 1, DateTime = Day });

            var vm = new CustomerPayUpgradeLogViewModel(customer);

            Assert.Equal(new[] { "金卡", "银卡" }, vm.PayUpgradeLogs.Select(l => l.NewCategoryName));
        }
    }
}
