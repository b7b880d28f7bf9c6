// Stand-in for the POS client (PosTouch): its recharge screen, which answers RequestRechargeEvent: the stand-in takes
// the member's recharge (or the upgrade of the card named) and prints it.
using System;
using PeltaLin.Domain.Events;

namespace PosTouch
{
    public static class RechargeScreen
    {
        /// <summary>Called once, by the first PosTouchHost.</summary>
        public static void Subscribe()
        {
            new RequestRechargeEvent().AddEventHandler(args =>
                Console.WriteLine("recharge: member {0} {1}{2}", args.Customer?.Number, args.Customer?.Name,
                                  args.customerPirvilegeCard == null ? "" : ", upgrade of card " + args.customerPirvilegeCard.uid));
        }
    }
}
