/*
 * Holds the outcome of combining discounts over a basket: the basket items, the expected rule
 * items, the coupons, and several money totals that start at zero and are filled in by callers;
 * its two methods only read the item and rule lists.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class CombineResult
    {
        public List<BasketItem> BasketItems { get; set; } = new List<BasketItem>();

        public List<ExpectedMatchingRuleItem> ExpectedItems { get; set; } = new List<ExpectedMatchingRuleItem>();

        public List<PromotionCoupon> PromotionCoupons { get; set; } = new List<PromotionCoupon>();

        public decimal TotalAmountAfterDiscountAppliedWithAdditionalPrice { get; set; } = 0;

        public decimal TotalMoney { get; set; } = 0;

        public decimal UsedCouponDiscountMoney { get; set; } = 0;

        public decimal TotalDiscountMoney { get; set; } = 0;

        public decimal TotalOriginalMoney { get; set; } = 0;


        /// <summary>
        /// Sums the original money of only those basket items that carry at least one discount
        /// model, passing null for every filter argument; an empty list gives 0.
        /// </summary>
        public decimal getEnjoyPromotionOriginalMoney()
        {
            decimal money = 0;
            foreach (BasketItem basketItem in this.BasketItems)
            {
                if (basketItem.hasAnyDiscountModel())
                {
                    money += basketItem.getTotalOriginalMoney(null, null, null);
                }
            }
            return money;
        }

        /// <summary>
        /// Returns true at the first rule item that is both selected and has the given rule uid; an
        /// unselected item with that uid does not count, and an empty list gives false.
        /// </summary>
        public bool hasSelectRuleItem(long ruleUid)
        {
            foreach (ExpectedMatchingRuleItem ruleItem in this.ExpectedItems)
            {
                if (ruleItem.Selected && ruleItem.RuleUid == ruleUid)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
