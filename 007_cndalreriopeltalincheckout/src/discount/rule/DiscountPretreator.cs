/*
 * Pre-processing hook that takes a context and a promotion DSL rule and returns a boolean
 * decision.
 */
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    public interface DiscountPretreator
    {
        bool invoke(DiscountPretreatorContext context, PromotionDSLRule promotionCalculator);
    }
}
