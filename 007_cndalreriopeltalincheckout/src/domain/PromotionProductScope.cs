using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销商品范围: the products a promotion covers, for showing which coupon fits which goods.
    /// </summary>
    [Serializable]
    public class PromotionProductScope : ProductSelectRule
    {
        public virtual PromotionRuleConfiguration Promotion { get; set; }

        public PromotionProductScope(PromotionRuleConfiguration promotion)
        {
            Promotion = promotion;
        }
    }
}
