using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    /// <summary>
    /// 促销预处理: runs the pretreators in their order before a promotion is applied; a pretreator
    /// that answers false stops the promotion.
    /// </summary>
    public class DiscountPretreatCalculator
    {
        private readonly List<DiscountPretreator> pretreators = new List<DiscountPretreator>();

        public void addDiscountPretreator(int index, DiscountPretreator pretreator)
        {
            pretreators.Insert(System.Math.Min(index, pretreators.Count), pretreator);
        }

        public void removeDiscountPretreator(DiscountPretreator pretreator)
        {
            pretreators.Remove(pretreator);
        }

        public bool invoke(DiscountPretreatorContext context, PromotionDSLRule rule)
        {
            foreach (DiscountPretreator pretreator in pretreators.ToArray())
            {
                if (!pretreator.invoke(context, rule))
                {
                    return false;
                }
            }
            return rule.tryDoPromotion(context);
        }
    }
}
