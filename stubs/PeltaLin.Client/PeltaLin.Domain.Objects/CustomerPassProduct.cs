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

    public class CustomerPassProductItem
    {
        public long customerPassProductUid { get; set; }
        public long passProductUid { get; set; }
        public long productUid { get; set; }
        public string productName { get; set; }
        public decimal? availableTimes { get; set; }
        public decimal? optionQuantity { get; set; }
    }

    public class PassProduct
    {
        public string Name { get; set; }
        /// <summary>1 = a combo pass (its items come from the combo of PromotionRuleUid).</summary>
        public int PassProductType { get; set; }
        public long? PromotionRuleUid { get; set; }
    }
}
