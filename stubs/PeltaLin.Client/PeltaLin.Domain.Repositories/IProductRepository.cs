// Stand-in for the POS client (PosTouch): the product catalogue on the till.
using System.Collections.Generic;

namespace PeltaLin.Domain.Repositories
{
    using PeltaLin.Domain.Objects;

    public interface IProductRepository
    {
        IEnumerable<Product> GetPoductList();

        IEnumerable<Product> GetPoductListByUids(IEnumerable<long> uids);

        Product GetProductByUId(long uid);

        /// <summary>The products that can be booked.</summary>
        IEnumerable<Product> GetProductForAppointment();
    }
}
