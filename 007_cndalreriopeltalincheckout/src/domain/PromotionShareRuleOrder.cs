using System;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 共享规则整单明细: a promotion (uid 0: any of its type) that shares the order.
    /// </summary>
    [Serializable]
    public class PromotionShareRuleOrder
    {
        public virtual long Uid { get; set; }
        public virtual long PromotionRuleUid { get; set; }
        public virtual string PromotionType { get; set; }
        public virtual bool SameTypeShare { get; set; }

        public virtual DiscountModelType ModelType
        {
            get { return DiscountModelTypeUtil.getDiscountModelType(PromotionType); }
        }
    }
}
