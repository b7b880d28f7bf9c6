// Stand-in for the POS client (PosTouch): asks the client's cashier-manager module whether the cashier holds a permission (it may let a manager
// sign in for it); the answer comes back in IsSuccessed.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class RequestCashierManagerEventArgs
    {
        public CashierAuthVerify CashierAuthVerify { get; set; }
        public bool EnableUseCashierManagerAuth { get; set; }
        public bool IsSuccessed { get; set; }
    }

    public class RequestCashierManagerEvent : PeltaLinEvent<RequestCashierManagerEventArgs>
    {
    }
}
