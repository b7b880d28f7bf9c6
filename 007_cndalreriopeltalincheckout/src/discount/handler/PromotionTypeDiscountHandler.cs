using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.handler
{
    /// <summary>
    /// Runs a promotion rule over all its promotions, in their order.
    /// </summary>
    public class PromotionTypeDiscountHandler : DiscountHandler
    {
        public PromotionTypeDiscountHandler(DiscountContext context, DiscountRule discountRule) : base(context, discountRule)
        {
        }

        public PromotionSortRule SortRule { get; set; }

        public List<PromotionRuleConfiguration> Promotions { get; set; } = new List<PromotionRuleConfiguration>();

        public override bool calculate(DiscountResult result)
        {
            bool calculated = false;
            foreach (PromotionRuleConfiguration promotion in Promotions)
            {
                if (calculate(result, promotion))
                {
                    calculated = true;
                }
            }
            return calculated;
        }

        /// <summary>
        /// Applies one promotion, with the offer the cashier chose for it if there is one.
        /// </summary>
        public virtual bool calculate(DiscountResult result, PromotionRuleConfiguration promotion)
        {
            DiscountService.Instance.checkStop(context);
            PromotionDSLRule rule = (PromotionDSLRule)discountRule;
            ExpectedMatchingRuleItem expectedItem = context.ExpectedRule == null ? null : context.ExpectedRule.matchRuleItem(rule.getDiscountModelType(), promotion.PromotionRule.Uid);
            return rule.calculate(context, result, promotion, expectedItem);
        }

        public override bool calculateExpected(DiscountResult result, ExpectedMatchingRuleItem item)
        {
            PromotionDSLRule rule = (PromotionDSLRule)discountRule;
            foreach (PromotionRuleConfiguration promotion in Promotions)
            {
                if (promotion.PromotionRule.Uid == item.RuleUid)
                {
                    return rule.calculate(context, result, promotion, item);
                }
            }
            return false;
        }
    }
}
