// Stand-in for the POS client (PosTouch): member lookup by number, name or phone.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services.Implementations;

namespace PosTouch
{
    public static class CustomerManagerEx
    {
        public static CustomerPage QueryCustomer(Owner account, string key, out string msg, bool exact)
        {
            msg = string.Empty;
            var result = CustomerServices.Customers
                .Where(o => !string.IsNullOrEmpty(key) && ((o.Tel ?? "").Contains(key) || (o.Name ?? "").Contains(key)))
                .ToList();
            return new CustomerPage { result = result };
        }
    }

    public class CustomerPage
    {
        public List<Customer> result { get; set; }
    }
}
