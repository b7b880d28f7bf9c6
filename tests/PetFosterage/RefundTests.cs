using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services.Implementations;
using PosTouch.DAL;
using Xunit;
using static PeltaLin.Tests.PetFosterage.PetFosterageFixture;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>Voiding a stay through the client's PetFosterageModuleEvent, which the module handles
    /// (coupons, third-party refunds through the client's refund event, server and local delete).</summary>
    [Collection("pos client services")]
    public class RefundTests : IDisposable
    {
        private readonly List<string> refunds = new List<string>();
        private readonly HashSet<string> failingOrders = new HashSet<string>();

        public RefundTests()
        {
            Reset(Stay(8, 1001, 101, DateTime.Today, DateTime.Today.AddDays(1), "张三", 9001));
            AppointmentService.AddAppointment(AppointmentServices.Appointments.Single());
            new RequestThirdPaymentRefundEvent().AddEventHandler(Refund);
        }

        public void Dispose()
        {
            new RequestThirdPaymentRefundEvent().RemoveEventHandler(Refund);
        }

        private void Refund(RequestThirdPaymentRefundArgs args)
        {
            refunds.Add(args.LocalOrderNo + ":" + args.TotalAmount);
            args.IsSuccessful = !failingOrders.Contains(args.LocalOrderNo);
        }

        private static PetFosterageModuleArgs Delete(string localOrderNo, params AppointmentPayment[] payments)
        {
            var args = new PetFosterageModuleArgs { Action = PetFosterageModuleAction.Delete, AppointmentUid = 8, LocalOrderNo = localOrderNo, TicketPayments = payments.ToList() };
            new PetFosterageModuleEvent().RaiseEvent(args);
            return args;
        }

        private static bool IsVoided()
        {
            return AppointmentServices.Appointments.Single().status == -1 && !AppointmentService.IsExist(8);
        }

        [Fact]
        public void TheClientsDeleteEventRefundsAndVoidsTheStay()
        {
            // The client's payment module refunds the WeChat payment, not this class's handler.
            new RequestThirdPaymentRefundEvent().RemoveEventHandler(Refund);
            var args = Delete(null, new AppointmentPayment { payMethod = 13, payMethodCode = 13, amount = 100m, localOrderNo = "L1" });

            Assert.True(args.IsSuccessful);
            Assert.True(IsVoided());
        }

        [Fact]
        public void EachPaymentIsRefundedOnItsOwnAndOneFailureKeepsTheStay()
        {
            failingOrders.Add("L1");
            var args = Delete(null,
                              new AppointmentPayment { payMethod = 13, payMethodCode = 13, amount = 100m, localOrderNo = "L1" },
                              new AppointmentPayment { payMethod = 14, payMethodCode = 14, amount = 60m, localOrderNo = "L2" },
                              new AppointmentPayment { payMethod = 1, payMethodCode = 7, amount = 20m, localOrderNo = "L3" });

            Assert.Equal(new[] { "L1:100", "L2:60" }, refunds);
            Assert.False(args.IsSuccessful);
            Assert.False(IsVoided());
        }

        [Fact]
        public void WithTheOrderNumberTheThirdPartyPaymentIsRefunded()
        {
            var args = Delete("ORDER1",
                              new AppointmentPayment { payMethod = 1, payMethodCode = 7, amount = 20m },
                              new AppointmentPayment { payMethod = 13, payMethodCode = 13, amount = 80m });

            Assert.Equal(new[] { "ORDER1:80" }, refunds);
            Assert.True(args.IsSuccessful);
            Assert.True(IsVoided());
        }

        [Fact]
        public void AGroupBuyPaymentHasItsCouponCancelled()
        {
            var args = Delete(null, new AppointmentPayment { payMethodCode = -5000, amount = 50m, localOrderNo = "G1" });

            Assert.Contains("G1/-5000", ThirdPartyCouponServices.Cancelled);
            Assert.Empty(refunds);
            Assert.True(args.IsSuccessful);
            Assert.True(IsVoided());
        }
    }
}
