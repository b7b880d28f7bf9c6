// Stand-in for the POS client (PosTouch): a pass (times card) product.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class PassProduct
    {
        public string Name { get; set; }
        /// <summary>1 = a combo pass (its items come from the combo of PromotionRuleUid).</summary>
        public int PassProductType { get; set; }
        public long? PromotionRuleUid { get; set; }
    }
}
