using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 共享规则商品组合: promotions that may stack together on one product.
    /// </summary>
    [Serializable]
    public class PromotionShareRuleProductSet
    {
        public virtual long Uid { get; set; }
        public virtual string Name { get; set; }
        public virtual long ShareRuleUid { get; set; }
        public virtual List<PromotionShareRuleProduct> Products { get; set; } = new List<PromotionShareRuleProduct>();
    }
}
