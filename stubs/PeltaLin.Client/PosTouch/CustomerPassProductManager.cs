// Stand-in for the POS client (PosTouch): the passes (times cards) of members, which the client caches; the
// stand-in asks the member services each time.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public static class CustomerPassProductManager
    {
        public static List<CustomerPassProduct> GetAllPassProductOfCustomer(long customerUid, bool availableOnly)
        {
            CustomerAttachedInfo attachedInfo;
            string msg;
            var request = new QueryAttachedInfoRequestModel(customerUid, false, false, true, false, false, false, false, false, null, null, false, false, false, false);
            var passes = ObjectsContainer.GetObject<ICustomerServices>().QueryAttachedInfo(request, out attachedInfo, out msg) ? attachedInfo.customerPassProducts : null;
            return passes == null ? new List<CustomerPassProduct>() : passes.Where(o => !availableOnly || (o.AvailableTimes ?? 0) > 0).ToList();
        }

        public static void ReloadCustomerPassProduct(long customerUid, List<CustomerPassProduct> passes)
        {
        }
    }
}
