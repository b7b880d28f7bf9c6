using System;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 共享规则商品组合明细
    /// </summary>
    [Serializable]
    public class PromotionShareRuleProduct
    {
        public virtual long Uid { get; set; }
        public virtual long ShareRuleUid { get; set; }
        public virtual long PromotionRuleUid { get; set; }
        public virtual string PromotionType { get; set; }
        public virtual bool SameTypeShare { get; set; }

        public virtual DiscountModelType ModelType
        {
            get { return DiscountModelTypeUtil.getDiscountModelType(PromotionType); }
        }
    }
}
