using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    /// <summary>
    /// 促销预处理上下文: one promotion about to be applied, the basket items it may use, and the
    /// items it has taken (moved to the target list) so far.
    /// </summary>
    public class DiscountPretreatorContext
    {
        public DiscountPretreatorContext(DiscountContext context, DiscountResult result, DiscountCompositeGroup discountCompositeGroup,
            PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem, int stackableTimes)
        {
            DiscountContext = context;
            DiscountResult = result;
            DiscountCompositeGroup = discountCompositeGroup;
            PromotionRule = promotion;
            BasketItems = basketItems;
            ExpectedRuleItem = expectedItem;
            StackableTimes = stackableTimes;
        }

        public DiscountContext DiscountContext { get; private set; }

        public DiscountResult DiscountResult { get; private set; }

        public DiscountCompositeGroup DiscountCompositeGroup { get; private set; }

        public PromotionRuleConfiguration PromotionRule { get; private set; }

        /// <summary>
        /// The items the promotion may still use.
        /// </summary>
        public List<BasketItem> BasketItems { get; private set; }

        /// <summary>
        /// The items the promotion has taken.
        /// </summary>
        public List<BasketItem> TargetBasketItems { get; } = new List<BasketItem>();

        public ExpectedMatchingRuleItem ExpectedRuleItem { get; private set; }

        public int StackableTimes { get; set; }

        /// <summary>
        /// Off when the promotion is only tried: the rule then reports whether it would apply.
        /// </summary>
        public bool DoPromotion { get; set; } = true;

        /// <summary>
        /// Moves an item the promotion has taken from the usable items to the target items.
        /// </summary>
        public void moveToTrg(BasketItem basketItem)
        {
            BasketItems.Remove(basketItem);
            if (!TargetBasketItems.Contains(basketItem))
            {
                TargetBasketItems.Add(basketItem);
            }
        }
    }
}
