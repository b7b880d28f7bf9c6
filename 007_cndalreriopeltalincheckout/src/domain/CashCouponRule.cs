using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 现金券规则
    /// </summary>
    [Serializable]
    public class CashCouponRule
    {
        public virtual long Uid { get; set; }
        public virtual long UserId { get; set; }
        public virtual string Name { get; set; }
        /// <summary>券面额</summary>
        public virtual decimal CashAmount { get; set; }
        public virtual DateTime? StartDateTime { get; set; }
        public virtual DateTime? EndDateTime { get; set; }
        /// <summary>可叠加张数</summary>
        public virtual int? StackableQuantity { get; set; }
        public virtual long? PromotionProductSelectionRuleUid { get; set; }
        public virtual int Enable { get; set; }
    }
}
