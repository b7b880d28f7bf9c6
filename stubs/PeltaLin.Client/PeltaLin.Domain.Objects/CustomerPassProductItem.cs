// Stand-in for the POS client (PosTouch): an item of a member's pass.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CustomerPassProductItem
    {
        public long customerPassProductUid { get; set; }
        public long passProductUid { get; set; }
        public long productUid { get; set; }
        public string productName { get; set; }
        public decimal? availableTimes { get; set; }
        public decimal? optionQuantity { get; set; }
    }
}
