// Stand-in for the POS client (PosTouch): the signed-in cashier's permissions.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ICashierServices
    {
        bool Authentication(CashierAuthKey authKey);
    }
}
