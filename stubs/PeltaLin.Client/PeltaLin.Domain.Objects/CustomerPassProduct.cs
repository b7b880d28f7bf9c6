// Stand-in for the POS client (PosTouch): a pass (times card) a member holds, with its items.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CustomerPassProduct
    {
        public long Uid { get; set; }
        public long PassProductUid { get; set; }
        public PassProduct BelongPassProduct { get; set; }
        public decimal? AvailableTimes { get; set; }
        public List<CustomerPassProductItem> customerPassProductItems { get; set; } = new List<CustomerPassProductItem>();
    }
}
