// Stand-in for the POS client (PosTouch): its cashier-manager module, which answers RequestCashierManagerEvent.
// The client may let a manager sign in for a cashier who lacks the permission; the stand-in only asks the
// cashier services.
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public static class CashierManager
    {
        /// <summary>Called once, by the first PosTouchHost.</summary>
        public static void Subscribe()
        {
            new RequestCashierManagerEvent().AddEventHandler(args =>
                args.IsSuccessed = ObjectsContainer.GetObject<ICashierServices>().Authentication(args.CashierAuthVerify.AuthKey));
        }
    }
}
