/*
 * Makes basket items completely free when the context's FreeDiscount flag is on. filterBasketItems
 * keeps every item except those with PaidState 2, and also drops fixed-price and virtual
 * fixed-price items unless FreeAll is set. addByZeroEntirePrice then gives each remaining item a
 * Money-type composite whose discount equals its whole current money and price, less any amount
 * already paid. Items carrying the customer pass discount are measured through the Others subject
 * type and their composite is marked Additional. A single group with a use count of 1 is added for
 * the whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;
namespace cn.dalrerio.peltalin.checkout.discount.rule
{
	public class FreeDiscountRule : SingleDiscountRule, DiscountRule
	{
        public FreeDiscountRule() : base() { }

        public void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.FREE_DISCOUNT;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }

        /// <summary>
        /// Unlike the other rules, this filter does not consult RuleFilter; it builds its own list
        /// from the item flags.
        /// </summary>
        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems) {
            List<BasketItem> items = new List<BasketItem>();

            foreach (BasketItem basketItem in basketItems)
            {
                // FreeAll widens the rule to fixed-price items as well.
                if (!context.FreeAll)
                {
                    if (basketItem.FixPrice)
                    {
                        continue;
                    }
                    if (basketItem.VirtualFixPrice)
                    {
                        continue;
                    }
                }
                // Items in PaidState 2 are excluded whether or not FreeAll is set.
                if (basketItem.PaidState == 2)
                {
                    continue;
                }
                items.Add(basketItem);
            }

            return items;
        }

        public bool calculate(DiscountContext context, DiscountResult result)
        {
            // With the flag off the rule does nothing, even when eligible items exist.
            if (!context.FreeDiscount)
            {
                return false;
            }
            var basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
            if (basketItems.Count <= 0)
            {
                return false;
            }
            return addByZeroEntirePrice(context, result, basketItems);
        }

        private bool addByZeroEntirePrice(DiscountContext context, DiscountResult result, IList<BasketItem> basketItems)
        {
            // In check mode any non-empty filtered list already qualifies, so no group is created.
            if (!result.HandlerContext.DoCal)
            {
                return true;
            }
            
            var dcg = initDiscountCompositeGroup(context);

            dcg.addUseCount(1);
            // Walks the list from last to first, so composites are added in reverse list order.
            for (var i = basketItems.Count - 1; i >= 0; i--)
            {
                var bi = basketItems[i];
                var dc = new DiscountComposite(dcg, bi);
                dc.DiscountMode = DiscountMode.Enjoy_Promotion;
                dc.CalculateType = CalculateType.Money;
                dc.DiscountType = DiscountType.FREE_DISCOUNT;
                // These items also get their totals through SubjectType.Others in the two helpers
                // below.
                if (bi.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT))
                {
                    dc.SubjectType = SubjectType.Additional;
                }

                var m = getTotalMoney(bi, dcg.DiscountModel, dc.DiscountMode);
                var p = getTotalPrice(bi, dcg.DiscountModel, dc.DiscountMode);

                // Without a paid amount the whole money and price become the discount and the rate
                // stays 0.
                var dm = m; // discount money
                var dp = p; // discount price

                var discountRate = 0m;
                // An amount already paid is subtracted from the free amount, so only the unpaid
                // part is discounted. Discount then holds the rounded percentage of money that
                // stays payable.
                if (bi.PaidAmount != 0m) // 部分退款
                {
                    // Example: m 100, quantity 4, paid 30 give dm 70, dp 17.5 and a rate of 30.
                    dm = dm - bi.PaidAmount;
                    dp = NumberUtil.getPriceAfterRound(dm / bi.Quantity);
                    // The m == 0 guard avoids dividing by zero and leaves the rate at 0.
                    discountRate = m == 0m ? 0m : NumberUtil.getRateAfterRound((m - dm) / m * 100);
                }
                dc.Quantity = bi.Quantity;
                dc.Discount = discountRate;
                dc.CredentialPrice = p;
                dc.CredentialMoney = m;
                dc.DiscountPrice = dp;
                dc.DiscountMoney = dm;
                bi.addDiscountComposite(dc);
            }
            result.addDiscountCompositeGroup(dcg);

            return true;
        }

        /// <summary>
        /// Picks the subject type for the total: Others for customer-pass items, no subject filter
        /// otherwise; getTotalPrice below makes the same choice.
        /// </summary>
        private decimal getTotalMoney(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode)
        {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT))
            {
                return basketItem.getTotalMoney(discountModel, discountMode, SubjectType.Others);
            }
            else
            {
                return basketItem.getTotalMoney(discountModel, discountMode, null);
            }
        }

        private decimal getTotalPrice(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode)
        {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT))
            {
                return basketItem.getTotalPrice(discountModel, discountMode, SubjectType.Others);
            }
            else
            {
                return basketItem.getTotalPrice(discountModel, discountMode, null);
            }
        }
    }
}
