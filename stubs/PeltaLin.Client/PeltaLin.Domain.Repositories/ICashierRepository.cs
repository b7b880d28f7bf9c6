// Stand-in for the POS client (PosTouch): the store's cashiers.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface ICashierRepository
    {
        IEnumerable<Cashier> GetAllCashier();
    }
}
