// Stand-in for the POS client (PosTouch): the cashier's permissions; here the ones in Denied are refused, every other is granted.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class CashierServices : ICashierServices
    {
        public HashSet<CashierAuthKey> Denied { get; } = new HashSet<CashierAuthKey>();

        public bool Authentication(CashierAuthKey authKey)
        {
            return !Denied.Contains(authKey);
        }
    }
}
