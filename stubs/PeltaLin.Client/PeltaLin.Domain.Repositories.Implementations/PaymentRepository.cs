// Stand-in for the POS client (PosTouch): the store's pay methods, which the client keeps in its database; here
// a list that starts empty.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class PaymentRepository : IPaymentRepository
    {
        public static List<PayMethodSwitch> ThirdPayments { get; } = new List<PayMethodSwitch>();

        public IEnumerable<PayMethodSwitch> GetThirdPayments(bool enabledOnly)
        {
            lock (ThirdPayments)
            {
                return ThirdPayments.ToArray();
            }
        }
    }
}
