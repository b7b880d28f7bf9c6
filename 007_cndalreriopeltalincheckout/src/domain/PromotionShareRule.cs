using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销共享规则: which promotions may stack with the promotion it names, on the order (type 1,
    /// Orders) or on the same product (type 2, ProductSets), and which never may (Exclusions).
    /// </summary>
    [Serializable]
    public class PromotionShareRule
    {
        public virtual long Uid { get; set; }
        public virtual string Name { get; set; }
        /// <summary>1 整单共享 2 商品共享</summary>
        public virtual int Type { get; set; }
        public virtual string PromotionType { get; set; }
        public virtual long PromotionRuleUid { get; set; }
        /// <summary>0 商品不可叠加 1 全部可叠加 2 指定商品组合</summary>
        public virtual int ProductStack { get; set; }
        public virtual List<PromotionShareRuleOrder> Orders { get; set; } = new List<PromotionShareRuleOrder>();
        public virtual List<PromotionShareRuleProductSet> ProductSets { get; set; } = new List<PromotionShareRuleProductSet>();
        public virtual List<PromotionShareRuleExclusion> Exclusions { get; set; } = new List<PromotionShareRuleExclusion>();

        public virtual DiscountModelType ModelType
        {
            get { return DiscountModelTypeUtil.getDiscountModelType(PromotionType); }
        }
    }
}
