// Stand-in for the POS client (PosTouch): the store's pay methods.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IPaymentRepository
    {
        /// <summary>The third-party (WeChat, Alipay, ...) pay methods, with their channel and mode.</summary>
        IEnumerable<PayMethodSwitch> GetThirdPayments(bool enabledOnly);

        /// <summary>All the store's pay methods (cash, bank card and the third-party ones).</summary>
        IEnumerable<PayMethod> GetPayMethods(bool enabledOnly);
    }
}
