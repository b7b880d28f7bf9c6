// Stand-in for the POS client (PosTouch): asks the client's cashier-manager module whether the cashier holds a
// permission; the handler sets IsSuccessed before RaiseEvent returns (no handler: refused).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class RequestCashierManagerEventArgs
    {
        public CashierAuthVerify CashierAuthVerify { get; set; }

        /// <summary>Whether a manager may sign in to grant what the cashier lacks.</summary>
        public bool EnableUseCashierManagerAuth { get; set; }

        public bool IsSuccessed { get; set; }
    }

    public class RequestCashierManagerEvent : PeltaLinEvent<RequestCashierManagerEventArgs>
    {
    }
}
