// Stand-in for the POS client (PosTouch): the passes of members, cached by the client.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services.Implementations;

namespace PosTouch
{
    public static class CustomerPassProductManager
    {
        public static List<CustomerPassProduct> GetAllPassProductOfCustomer(long customerUid, bool availableOnly)
        {
            var passes = CustomerServices.Customers.FirstOrDefault(o => o.UId == customerUid)?.AttachedInfoResult?.customerPassProducts;
            return passes == null ? new List<CustomerPassProduct>() : passes.Where(o => !availableOnly || (o.AvailableTimes ?? 0) > 0).ToList();
        }

        public static void ReloadCustomerPassProduct(long customerUid, List<CustomerPassProduct> passes)
        {
            var customer = CustomerServices.Customers.FirstOrDefault(o => o.UId == customerUid);
            if (customer?.AttachedInfoResult != null && passes != null)
            {
                customer.AttachedInfoResult.customerPassProducts = passes;
            }
        }
    }
}
