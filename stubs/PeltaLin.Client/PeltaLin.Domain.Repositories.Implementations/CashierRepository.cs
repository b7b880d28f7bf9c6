// Stand-in for the POS client (PosTouch): the store's cashiers, which the client keeps in its database; here a
// list holding the current cashier.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class CashierRepository : ICashierRepository
    {
        public static List<Cashier> Cashiers { get; } = new List<Cashier> { Cashier.Current };

        public IEnumerable<Cashier> GetAllCashier()
        {
            lock (Cashiers)
            {
                return Cashiers.ToArray();
            }
        }
    }
}
