using System;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 共享规则排除: a promotion that never shares, on the order (level 1) or the product (level 2).
    /// </summary>
    [Serializable]
    public class PromotionShareRuleExclusion
    {
        public virtual long Uid { get; set; }
        public virtual long ShareRuleUid { get; set; }
        public virtual long PromotionRuleUid { get; set; }
        public virtual string PromotionType { get; set; }
        public virtual int LevelType { get; set; }

        public virtual DiscountModelType ModelType
        {
            get { return DiscountModelTypeUtil.getDiscountModelType(PromotionType); }
        }
    }
}
