using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.handler
{
    /// <summary>
    /// Runs one promotion of a rule (one the cashier chose or bound to basket items).
    /// </summary>
    public class PromotionRuleDiscountHandler : DiscountHandler
    {
        public PromotionRuleDiscountHandler(DiscountContext context, DiscountRule discountRule, long promotionUid) : base(context, discountRule)
        {
            PromotionUid = promotionUid;
        }

        public long PromotionUid { get; set; }

        public PromotionSortRule SortRule { get; set; }

        /// <summary>
        /// The loaded promotion; null when it is not valid for this basket.
        /// </summary>
        public PromotionRuleConfiguration Promotion { get; set; }

        public override bool calculate(DiscountResult result)
        {
            if (Promotion == null)
            {
                return false;
            }
            DiscountService.Instance.checkStop(context);
            ExpectedMatchingRuleItem expectedItem = context.ExpectedRule == null ? null : context.ExpectedRule.matchRuleItem(discountRule.getDiscountModelType(), PromotionUid);
            return ((PromotionDSLRule)discountRule).calculate(context, result, Promotion, expectedItem);
        }

        public override bool calculateExpected(DiscountResult result, ExpectedMatchingRuleItem item)
        {
            if (Promotion == null || item.RuleUid != PromotionUid)
            {
                return false;
            }
            return ((PromotionDSLRule)discountRule).calculate(context, result, Promotion, item);
        }
    }
}
