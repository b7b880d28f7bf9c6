using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销商品折扣(按规则汇总): the discounts of one product-discount rule, with the rule's
    /// quantity cap, price order and the spend the basket must reach first.
    /// </summary>
    public class PromotionProductDiscountGroup : PromotionRuleConfiguration
    {
        private List<PromotionProductDiscount> promotionProductDiscounts = new List<PromotionProductDiscount>();

        /// <summary>
        /// 最大优惠数量; null means no cap.
        /// </summary>
        public virtual decimal? MaxDiscountableQuantity { get; set; }

        /// <summary>
        /// 1: the dearest products are discounted first; otherwise the cheapest.
        /// </summary>
        public virtual int? DiscountHighPriceProductFirst { get; set; }

        /// <summary>
        /// 门槛金额; zero means no threshold.
        /// </summary>
        public virtual decimal RequireAmount { get; set; }

        /// <summary>
        /// How the threshold is measured: 1 the basket's receivable, 2 the original money of the
        /// rule's products, 3 the basket's original money, 4 the original money of the products of
        /// RequireAmountSelectionRuleUid; otherwise the usable money of the rule's products.
        /// </summary>
        public virtual int RequireAmountCalcType { get; set; }

        public virtual long? RequireAmountSelectionRuleUid { get; set; }

        public virtual List<PromotionProductDiscount> PromotionProductDiscounts
        {
            get { return promotionProductDiscounts; }
            set { promotionProductDiscounts = value; }
        }

        public virtual void addPromotionProductDiscount(PromotionProductDiscount promotionProductDiscount)
        {
            promotionProductDiscounts.Add(promotionProductDiscount);
        }

        public override T Clone<T>()
        {
            PromotionProductDiscountGroup copy = base.Clone<PromotionProductDiscountGroup>();
            copy.promotionProductDiscounts = new List<PromotionProductDiscount>(promotionProductDiscounts);
            return (T)(PromotionRuleConfiguration)copy;
        }
    }
}
