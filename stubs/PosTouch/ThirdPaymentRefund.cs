// Stand-in for the POS client (PosTouch): its payment module, which answers RequestThirdPaymentRefundEvent: it refunds
// the third-party payment of the order named (the stand-in prints the refund) and answers success.
using System;
using PeltaLin.Domain.Events;

namespace PosTouch
{
    public static class ThirdPaymentRefund
    {
        /// <summary>Called once, by the first PosTouchHost.</summary>
        public static void Subscribe()
        {
            new RequestThirdPaymentRefundEvent().AddEventHandler(args =>
            {
                Console.WriteLine("refund {0}: {1}", args.LocalOrderNo, args.TotalAmount);
                args.IsSuccessful = true;
            });
        }
    }
}
