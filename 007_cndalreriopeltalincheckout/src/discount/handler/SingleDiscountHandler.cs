using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.handler
{
    /// <summary>
    /// Runs a rule that works on the whole basket at once.
    /// </summary>
    public class SingleDiscountHandler : DiscountHandler
    {
        public SingleDiscountHandler(DiscountContext context, DiscountRule discountRule) : base(context, discountRule)
        {
        }

        public override bool calculate(DiscountResult result)
        {
            return ((SingleDiscountRule)discountRule).calculate(context, result);
        }

        public override bool calculateExpected(DiscountResult result, ExpectedMatchingRuleItem item)
        {
            return calculate(result);
        }
    }
}
