// Stand-in for the POS client (PosTouch): the cashier taking an appointment's deposit. It asks the deposit's
// payment context (mapped by the appointment module) for the payable amount, takes it in cash and confirms the
// order through the context, in the order the cashier screen does.
using PeltaLin.Core;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class CashierDeposit
    {
        public class CashPayment : IPayment
        {
            public decimal BookAmount { get; set; }

            public PayMethodType PayMethodType { get { return PayMethodType.Cash; } }
        }

        /// <summary>The context the last deposit was paid through.</summary>
        public static PaymentCaculateContext LastContext { get; private set; }

        public static bool Pay(AppointmentModel appointment, Customer customer, out string msg)
        {
            msg = string.Empty;
            var factory = InstanceFactory.Current.GetInstance<AppointmentDepositContextFactory>();
            if (factory == null)
            {
                msg = "预定金收银不可用";
                return false;
            }
            var context = factory(appointment, customer);
            LastContext = context;
            if (!context.InitOrderInfo(out msg))
            {
                return false;
            }
            var cash = new CashPayment { BookAmount = context.PayableAmount };
            if (!context.OnPaymentSelected(cash, out msg) || !context.OnSelectedPaymentsChanged(cash, out msg))
            {
                return false;
            }
            return context.OrderConfirmation(out msg) && context.OnCompletedBefore(out msg) && context.OnCompleted(out msg);
        }
    }
}
