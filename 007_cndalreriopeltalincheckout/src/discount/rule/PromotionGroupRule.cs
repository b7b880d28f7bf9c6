/*
 * Applies group-price promotions, where a bind item lists required products and quantities plus an
 * expected price for one complete set. calculate fetches the enabled rule item for this model
 * type, narrows the basket through RuleFilter and the expected-matching filter, then handles each
 * bind item in turn. tryMatchPromotions collects as many complete sets as the basket allows, up to
 * the bind item's MatchCount, reserving quantities per basket item. In a calculating run,
 * splitBasketItems cuts the basket items down to the matched quantities and doPromotion spreads
 * the gap between their current total and the expected price across them in proportion to their
 * money. The last item takes the rounding remainder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
namespace cn.dalrerio.peltalin.checkout.discount.rule
{
	public class PromotionGroupRule : SingleDiscountRule , DiscountRule
	{
        public PromotionGroupRule() : base() { }

        public void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_GROUP;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            DiscountCompositeGroup discountCompositeGroup = new DiscountCompositeGroup(discountModel);
            // MANUAL_DISCOUNT and MANUAL_GIFT are registered as combined models on the group, and
            // filterBasketItems passes this same group to the filter.
            discountCompositeGroup.addCombinedDiscountModel(new DiscountModel(DiscountModelType.MANUAL_DISCOUNT));
            discountCompositeGroup.addCombinedDiscountModel(new DiscountModel(DiscountModelType.MANUAL_GIFT));

            return discountCompositeGroup;
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems) {
            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }

        public bool calculate(DiscountContext context, DiscountResult result)
        {
            // No rule item, or one with no bind items, means there is nothing to match.
            ExpectedMatchingRuleItem item = context.ExpectedRule.getEnableRuleItem(getDiscountModelType(), 0);
            if (item == null || item.BindItems.Count <= 0)
            {
                return false;
            }
            var basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
            // The expected-matching filter narrows the RuleFilter result further for this rule
            // item.
            basketItems = ExpectedMatchingBasketFilter.filter(new BasketFilterContext(context, result,basketItems,this, null, item));

            if (basketItems.Count <= 0)
            {
                return false;
            }
            DiscountHandlerContext discountHandlerContext = result.HandlerContext;
            bool b = false;

            foreach (ExpectedMatchingBindItem bi in item.BindItems)
            {
                PromotionGroupMatch match = new PromotionGroupMatch(bi, 0);

                if (tryMatchPromotions(context, match, basketItems))
                {
                    b = true;
                    if (discountHandlerContext.DoCal)
                    {
                        splitBasketItems(result, match, basketItems);
                        doPromotion(context, result, match, item);
                    }
                    else
                    {
                        // In check mode the first bind item that matches settles the answer.
                        break;
                    }
                }
            }

            return b;
        }

        private bool tryMatchPromotions(DiscountContext context, PromotionGroupMatch match, List<BasketItem> basketItems)
        {
            // Each pass tries to add one complete set and stops at the first set that cannot be
            // filled. Example: MatchCount 3 with stock for two sets leaves Quantity 2, and a
            // result of true.
            for (int i = 1; i <= match.BingItem.MatchCount; i++)
            {
                if (!tryMatchPromotion(context, match, basketItems))
                {
                    break;
                }
            }

            return match.Quantity > 0;
        }

        /*
         * 尝试匹配一次活动
         */ 
        private bool tryMatchPromotion(DiscountContext context, PromotionGroupMatch match, List<BasketItem> basketItems)
        {
            // curMatch starts with Quantity 1 and gathers one set; it is merged into match only if
            // every requirement is met, so a partial set never reserves stock.
            PromotionGroupMatch curMatch = new PromotionGroupMatch(match.BingItem, 1);
            foreach (var def in curMatch.BingItem.BasketItems)
            {
                // Each requirement's quantity is taken greedily from matching basket items, in
                // list order.
                decimal quantity = def.Value.Quantity;

                foreach (var bi in basketItems)
                {
                    if (!def.Value.isMatch(bi, EnjoyPromotionType.Both))
                    {
                        continue;
                    }

                    // Example: UsableQuantity 5, 2 reserved by earlier sets and 1 by the current
                    // set leave 2 usable.
                    var usableQty = getUsableQty(bi, match, curMatch);
                    if (usableQty == 0m)
                    {
                        continue;
                    }

                    // An item that cannot cover the rest gives all it has; otherwise exactly the
                    // remainder is taken and the search for this requirement ends.
                    if (quantity > usableQty)
                    {
                        curMatch.addItemQty(bi, usableQty);
                        quantity -= usableQty;
                    }
                    else
                    {
                        curMatch.addItemQty(bi, quantity);
                        quantity = 0;
                        break;
                    }
                }

                // One short requirement fails the whole set.
                if (quantity > 0)
                {
                    return false;
                }
            }

            mergeMatch(match, curMatch);
            return true;
        }

        private void mergeMatch(PromotionGroupMatch match, PromotionGroupMatch curMatch)
        {
            foreach (var bi in curMatch.BasketItemSort)
            {
                match.addItemQty(bi.Key, bi.Value);
            }

            match.Quantity += curMatch.Quantity;
        }

        private decimal getUsableQty(BasketItem bi, PromotionGroupMatch match, PromotionGroupMatch curMatch)
        {
            // Usable quantity is what the item offers minus what both the accumulated match and
            // the set in progress have already claimed.
            return bi.UsableQuantity - match.getItemQty(bi) - curMatch.getItemQty(bi);
        }

        private void splitBasketItems(DiscountResult result, PromotionGroupMatch match, List<BasketItem> basketItems)
        {
            Dictionary<BasketItem, decimal> temp = new Dictionary<BasketItem, decimal>();

            // Each matched item is split to its matched quantity. The split item is removed from
            // the working list, and BasketItemSort is rekeyed to the split items with their
            // quantities, so doPromotion prices exactly the matched amounts.
            foreach (var bi in match.BasketItemSort)
            {
                var bi2 = BasketItemUtil.splitBasketItem(result, bi.Key, bi.Value, false);
                temp[bi2] = bi2.Quantity;
                basketItems.Remove(bi2);
            }

            match.BasketItemSort = temp;
        }

        /*
         * 匹配活动价格
         */ 
        private void doPromotion(DiscountContext context, DiscountResult result, PromotionGroupMatch match, ExpectedMatchingRuleItem expectItem)
        {
            var dcg = initDiscountCompositeGroup(context);
            dcg.addUseCount(1);
            var bindItem = new ExpectedMatchedRuleItem(expectItem, match.Quantity);
            bindItem.BindItemDict[match.BingItem] = match.Quantity;
            dcg.addExpectedRuleItem(bindItem);
            // c is the expected total for all matched sets, p their current total and d the
            // discount to spread. Example: ExpectPrice 50 and 2 sets give c 100, and with p 130, d
            // is 30.
            decimal c = match.BingItem.ExpectPrice * match.Quantity;
            var basketItems = match.BasketItemSort.Keys.ToList();
            decimal p = BasketItemUtil.totalMoney(dcg.DiscountModel, null, null, basketItems); // 计算平均活动折扣金额
            decimal d = p - c;

            decimal tp = p; // total money
            decimal rd = d; // rest discount

            foreach (var bi in basketItems)
            {
                var tm/* total money */ = bi.getTotalMoney(dcg.DiscountModel, null, null);

                tp = tp - tm;
                // When the items seen so far account for all of p, this item receives whatever
                // discount is left, which absorbs rounding drift.
                if (tp.CompareTo(0M) == 0)
                {
                    addDiscountComposite(result, dcg, bi, rd);
                    rd = 0;
                }
                else
                {
                    // Continuing the example with items worth 80 and 50: the first gets round(30 ×
                    // 80 / 130) = 18.46 and the second, reaching tp 0, gets the remaining 11.54,
                    // so the total is exactly 30.
                    var dc = tm == 0m ? 0m : NumberUtil.getMoneyAfterRound((d * tm) / p); // discount money
                    addDiscountComposite(result, dcg, bi, dc);
                    rd = rd - dc;
                }
            }

            result.addDiscountCompositeGroup(dcg);
        }

        private void addDiscountComposite(DiscountResult result, DiscountCompositeGroup dcg, BasketItem bi, decimal discountMoney)
        {
            var credentialPrice = bi.getTotalPrice(dcg.DiscountModel, null, null);
            var credentialMoney = bi.getTotalMoney(dcg.DiscountModel, null, null);
            var dc = new DiscountComposite(dcg, bi);
            dc.CalculateType = CalculateType.Money;
            dc.DiscountType = DiscountType.PROMOTION_GROUP;
            dc.Quantity = bi.Quantity;
            // Discount is the percentage of credential money still payable, about 76.9 for 80 less
            // 18.46, and 100 when the credential money is zero.
            dc.Discount = credentialMoney == 0m ? 100m : NumberUtil.getRateAfterRound(((credentialMoney - discountMoney) / credentialMoney) * 100);
            dc.DiscountMoney = discountMoney;
            // DiscountPrice is the per-unit share of the discount money.
            dc.DiscountPrice = NumberUtil.getPriceAfterRound(discountMoney / bi.Quantity);
            // 原单的应付金额、应付总额
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = credentialMoney;
            bi.addDiscountComposite(dc);
        }
	}
}
