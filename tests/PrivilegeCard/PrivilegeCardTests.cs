using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.CustomerPrivilegeCardModule;
using PeltaLin.CustomerPrivilegeCardModule.ViewModels;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;
using PosTouch;
using Xunit;

namespace PeltaLin.Tests.PrivilegeCard
{
    /// <summary>Static client state (services, events, log folder) is shared, so these run alone.</summary>
    [CollectionDefinition("privilege card", DisableParallelization = true)]
    public class PrivilegeCardCollection
    {
    }

    /// <summary>The client's member services, recording what the module asks of them.</summary>
    public class RecordingCustomerServices : CustomerServices, ICustomerServices
    {
        public List<object> Requests { get; } = new List<object>();

        bool ICustomerServices.BuyPrivilegeCard(BuyPrivilegeCardRequestModel requestModel, out string msg)
        {
            Requests.Add(requestModel);
            return BuyPrivilegeCard(requestModel, out msg);
        }

        bool ICustomerServices.RefundPrivilegeCard(RefundPrivilegeCardRequestModel requestModel, out string msg)
        {
            Requests.Add(requestModel);
            return RefundPrivilegeCard(requestModel, out msg);
        }
    }

    /// <summary>
    /// The module's jobs as far as they run without WPF (Mono has none): what ends in the client's services or
    /// events. The windows themselves and the commands whose code names a window cannot run here.
    /// </summary>
    [Collection("privilege card")]
    public class PrivilegeCardTests : IDisposable
    {
        private readonly RecordingCustomerServices services = new RecordingCustomerServices();
        private readonly Customer customer = new Customer { UId = 7, Name = "张三" };
        private readonly string appPath = Path.Combine(Path.GetTempPath(), "privilegecard-" + Guid.NewGuid().ToString("N"));
        private readonly string oldAppPath = PosClientContext.ApplicationPath;

        public PrivilegeCardTests()
        {
            PosClientContext.ApplicationPath = appPath;
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => services);
            services.PrivilegeCardRules.Add(new PrivilegeCardRule { uid = 1, name = "月卡", sellPrice = 100m, avaliableDays = 30, enable = 1 });
            services.PrivilegeCardRules.Add(new PrivilegeCardRule { uid = 2, name = "停售卡", sellPrice = 50m, enable = 0 });
            services.PrivilegeCardRules.Add(new PrivilegeCardRule { uid = 3, name = "过季卡", sellPrice = 60m, enable = 1, sellEndTime = DateTime.Now.AddDays(-1) });
            services.CustomerPrivilegeCards[customer.UId] = new List<CustomerPrivilegeCard>
            {
                new CustomerPrivilegeCard { uid = 11, cardRuleUid = 1, status = 5, buyPrice = 100m, avaliableStartTime = new DateTime(2026, 1, 1), avaliableEndTime = new DateTime(2026, 2, 1) },
                new CustomerPrivilegeCard { uid = 12, cardRuleUid = 2, status = 0, buyPrice = 50m }
            };
            services.CustomerPrivilegeCards[8] = new List<CustomerPrivilegeCard> { new CustomerPrivilegeCard { uid = 21, cardRuleUid = 1 } };
        }

        public void Dispose()
        {
            GuiderRepository.Guiders.RemoveAll(g => g.UId == 32);
            InstanceFactory.Current.MapDelegate<ICustomerServices>(() => new CustomerServices());
            PosClientContext.ApplicationPath = oldAppPath;
            if (Directory.Exists(appPath))
            {
                Directory.Delete(appPath, true);
            }
        }

        private CustomerPrivilegeCard Card(long uid)
        {
            return services.CustomerPrivilegeCards.Values.SelectMany(c => c).FirstOrDefault(c => c.uid == uid);
        }

        [Fact]
        public void TheClientsEventLoadsTheMembersCardsIntoTheList()
        {
            var host = new PosTouchHost();
            host.Load(new[] { typeof(ModuleMain).Assembly.Location });
            host.Start();

            CustomerPrivilegeCardModuleEvent.Current.RaiseEvent(new CustomerPrivilegeCardModuleArgs { CurrentCustomer = customer });

            var list = CustomerPrivilegeCardViewModel.Current;
            Assert.Same(customer, list.CurrentCustomer);
            // Each card under its rule's name; only status 5 counts as activated, so selecting the other activates it.
            Assert.Equal(new[] { "月卡", "停售卡" }, list.PrivilegeCards.Select(c => c.Name));
            Assert.Equal(new[] { true, false }, list.PrivilegeCards.Select(c => c.IsActivate));
            // Only enabled rules within their sale period are for sale.
            Assert.Equal(new[] { "月卡" }, list.PrivilegeCardRules.Select(r => r.Name));
            Assert.True(list.PrivilegeCardRules.Single().IsBuy);
        }

        [Fact]
        public void BuyingACardPaysTheRulesPriceAndCreditsTheCheckedGuiders()
        {
            GuiderRepository.Guiders.Add(new Guider { UId = 32, Name = "小李" });
            var rule = new PrivilegeCardRuleViewModel(services.PrivilegeCardRules[0], customer);
            rule.LoadGuiders();
            rule.Guiders.Single(g => g.UId == 32).IsSelected = true;
            string msg;

            Assert.False(rule.SavePrivilegeCard(null, out msg));
            Assert.Empty(services.Requests);

            Assert.True(rule.SavePrivilegeCard(new PayMethod { PayMethodCode = 1, Name = "现金" }, out msg));
            var request = (BuyPrivilegeCardRequestModel)services.Requests.Single();
            Assert.Equal(7, request.customerUid);
            Assert.Equal(1, request.privilegeCardRuleUid);
            Assert.Equal(100m, request.payAmount);
            Assert.Equal(1, request.payMethodCode);
            Assert.Equal(new long[] { 32 }, request.guiderUids);
            Assert.Equal(3, services.CustomerPrivilegeCards[7].Count);
        }

        [Fact]
        public void ExtendingSavesTheValidityPickedInTheDayWindow()
        {
            var extend = new PrivilegeCardExtendViewModel(Card(11));
            string msg;
            Assert.False(extend.SaveExtend(out msg));

            // The day window starts from the card's validity; a number of days moves its end.
            var selectDay = extend.CreateSelectDayViewModel();
            Assert.Equal(new DateTime(2026, 1, 1), selectDay.StartDateTime);
            Assert.Equal(31, selectDay.Days);
            selectDay.Days = 90;
            extend.NewStartTime = selectDay.StartDateTime;
            extend.NewEndTime = selectDay.EndDateTime;

            Assert.True(extend.SaveExtend(out msg));
            Assert.Equal(new DateTime(2026, 4, 1), Card(11).avaliableEndTime);
        }

        [Fact]
        public void RefundingRefundsAtMostThePricePaidByTheChosenMethod()
        {
            var refund = new PrivilegeCardRefundViewModel(Card(11)) { CurrentCustomer = customer };
            Assert.Equal(100m, refund.RefundAmount);
            string msg;

            refund.RefundAmount = 150m;
            Assert.False(refund.SaveRefund(out msg));
            Assert.Empty(services.Requests);

            refund.RefundAmount = 80m;
            refund.RefundMethod = refund.RefundMethods.Last();
            Assert.True(refund.SaveRefund(out msg));
            var request = (RefundPrivilegeCardRequestModel)services.Requests.Single();
            Assert.Equal(80m, request.refundAmount);
            Assert.Equal(refund.RefundMethods.Last().PayMethodCode, request.refundMethodCode);
            Assert.Null(Card(11));
        }

        [Fact]
        public void UpgradeAsksTheClientToRechargeForTheMemberAndCard()
        {
            var list = new CustomerPrivilegeCardViewModel(customer);
            var refreshed = 0;
            var item = new CustomerPrivilegeCardItemViewModel(Card(11), services.PrivilegeCardRules[0]) { ActionRefresh = () => refreshed++ };
            RequestRechargeArgs asked = null;
            Action<RequestRechargeArgs> handler = args => asked = args;
            new RequestRechargeEvent().AddEventHandler(handler);
            try
            {
                item.ShengKaCommand.Execute(null);
            }
            finally
            {
                new RequestRechargeEvent().RemoveEventHandler(handler);
            }

            Assert.Same(customer, asked.Customer);
            Assert.Same(Card(11), asked.customerPirvilegeCard);
            Assert.Equal(1, refreshed);
        }
    }
}
