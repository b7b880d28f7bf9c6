/*
 * Describes a gradient discount promotion: a list of tier items, discount criteria and method
 * codes, an optional same-product limit, and two product-selection rules. One is the main rule;
 * the other is an optional count-scope rule toggled by OpenCountScope. couponToTimes always
 * returns int.MaxValue, so that value does not depend on any setting of this class.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    public class PromotionGradientDiscount : PromotionRuleConfiguration
    {
        /// <summary>
        /// This selection-rule Uid is non-nullable, unlike the long? property of the same name on
        /// PromotionCashBack, so an unset value reads 0.
        /// </summary>
        private long promotionProductSelectionRuleUid;
        private int discountCriteria;
        private long uid;
        private int discountMethod;
        private int? limitSameProduct;



        /// <summary>
        /// Tier items start as an empty list and keep their insertion order; nothing here sorts
        /// them by RequireValue.
        /// </summary>
        private IList<PromotionGradientDiscountItem> promotionGradientDiscountItems = new List<PromotionGradientDiscountItem>();

        /* 是否以组合量为优惠删除 */
        public bool OpenCountScope { get; set; } = false;
        /// <summary>
        /// Each Uid and its matching rule object are separate properties. Nothing here keeps
        /// CountScopeSelectionRuleUid and CountScopeSelectionRule, or the main pair, in step.
        /// </summary>
        public long CountScopeSelectionRuleUid { get; set; } = 0L;
        public PromotionProductSelectionRule PromotionProductSelectionRule
        {
            get; set;
        }
        public PromotionProductSelectionRule CountScopeSelectionRule { get; set; }

        public virtual IList<PromotionGradientDiscountItem> PromotionGradientDiscountItems
        {
            set
            {
                this.promotionGradientDiscountItems = value;
            }
            get
            {
                return this.promotionGradientDiscountItems;
            }
        }


        public virtual long PromotionProductSelectionRuleUid
        {
            set
            {
                this.promotionProductSelectionRuleUid = value;
            }
            get
            {
                return this.promotionProductSelectionRuleUid;
            }
        }


        public virtual int DiscountCriteria
        {
            set
            {
                this.discountCriteria = value;
            }
            get
            {
                return this.discountCriteria;
            }
        }


        public virtual long Uid
        {
            set
            {
                this.uid = value;
            }
            get
            {
                return this.uid;
            }
        }


        public virtual int DiscountMethod
        {
            set
            {
                this.discountMethod = value;
            }
            get
            {
                return this.discountMethod;
            }
        }


        public virtual int? LimitSameProduct
        {
            set
            {
                this.limitSameProduct = value;
            }
            get
            {
                return this.limitSameProduct;
            }
        }

        public override int couponToTimes()
        {
            return int.MaxValue;
        }
    }
}
