// Stand-in for the POS client (PosTouch): asks the client's permission module to verify a cashier permission.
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
