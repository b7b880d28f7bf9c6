using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销排序规则: one promotion type in the merchant's order, and the order of its rules.
    /// </summary>
    [Serializable]
    public class PromotionSortRule
    {
        public virtual long Uid { get; set; }
        public virtual DiscountModelType ModelType { get; set; }
        public virtual int Sort { get; set; }
        public virtual List<long> PromotionRuleUids { get; set; } = new List<long>();
    }
}
