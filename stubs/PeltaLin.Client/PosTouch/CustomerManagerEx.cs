// Stand-in for the POS client (PosTouch): member lookup by card number or phone, through the member services.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public static class CustomerManagerEx
    {
        public static CustomerPage QueryCustomer(Owner account, string key, out string msg, bool exact)
        {
            var result = ObjectsContainer.GetObject<ICustomerServices>().SearchCustomers(key, out msg);
            return result == null ? null : new CustomerPage { result = result };
        }
    }
}
