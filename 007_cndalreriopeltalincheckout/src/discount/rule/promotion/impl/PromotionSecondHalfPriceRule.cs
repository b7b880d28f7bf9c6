using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl
{
    /// <summary>
    /// 第二件半价: of the promotion's products, units go in pairs from the dearest down, and the
    /// second (cheaper) unit of each pair is sold at SecondProductDiscount percent. With
    /// LimitSameProduct only units of one product pair up. The pairs are capped by the rule's
    /// maximum discountable quantity.
    /// </summary>
    public class PromotionSecondHalfPriceRule : PromotionDSLRule
    {
        public PromotionSecondHalfPriceRule()
        {
        }

        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE;
        }

        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionSecondProductHalfPriceGroup> promotions = DataProviderManager.DataProvider.getPromotionSecondProductHalfPriceGroups(userId, date, promotionCouponUid);
            return promotions.Cast<PromotionRuleConfiguration>().ToList();
        }

        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionSecondProductHalfPriceGroup>() : promotion);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(discountModel);
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            return dcg;
        }

        /// <summary>
        /// Each pair is one use; the rule's maximum discountable quantity caps the pairs.
        /// </summary>
        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionSecondProductHalfPriceGroup group = (PromotionSecondProductHalfPriceGroup)item;
            int times = group.PromotionRuleMaxDiscountableQuantity == null ? int.MaxValue : (int)group.PromotionRuleMaxDiscountableQuantity.Value;
            return PromotionDiscountShare.couponTimes(context, group, times);
        }

        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            PromotionSecondProductHalfPriceGroup promotion = pretreatorContext.PromotionRule as PromotionSecondProductHalfPriceGroup;
            List<BasketItem> basketItems = new List<BasketItem>(pretreatorContext.BasketItems);
            // Dearest first, so that each second unit is the cheaper of its pair.
            result.HandlerContext.SortCalculator.sort(basketItems, BasketItemSortType.DESC);

            List<List<BasketItem>> pools = promotion.LimitSameProduct.GetValueOrDefault() == 1
                ? basketItems.GroupBy(i => i.ProductUid).Select(g => g.ToList()).ToList()
                : new List<List<BasketItem>> { basketItems };

            // first units at full price, second units at the discount: line → quantity
            Dictionary<BasketItem, decimal> fullUnits = new Dictionary<BasketItem, decimal>();
            Dictionary<BasketItem, decimal> secondUnits = new Dictionary<BasketItem, decimal>();
            int pairs = 0;
            foreach (List<BasketItem> pool in pools)
            {
                List<BasketItem> units = new List<BasketItem>();
                foreach (BasketItem basketItem in pool)
                {
                    for (int n = 0; n < (int)Math.Floor(basketItem.UsableQuantity); n++)
                    {
                        units.Add(basketItem);
                    }
                }
                for (int u = 0; u + 1 < units.Count && pairs < pretreatorContext.StackableTimes; u += 2)
                {
                    add(fullUnits, units[u]);
                    add(secondUnits, units[u + 1]);
                    pairs++;
                }
            }
            if (pairs == 0)
            {
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.BasketItem));
                return false;
            }
            if (!pretreatorContext.DoPromotion)
            {
                return true;
            }

            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, true);
            dcg.addUseCount(pairs);
            if (pretreatorContext.ExpectedRuleItem != null)
            {
                dcg.addExpectedRuleItem(new ExpectedMatchedRuleItem(pretreatorContext.ExpectedRuleItem, pairs));
            }
            decimal rate = promotion.SecondProductDiscount.GetValueOrDefault(50);
            foreach (KeyValuePair<BasketItem, decimal> pair in secondUnits)
            {
                BasketItem taken = PromotionDiscountShare.take(pretreatorContext, pair.Key, pair.Value, false);
                PromotionDiscountShare.addRate(dcg, taken, DiscountType.PROMOTION_PRODUCT_HALF_PRICE, rate);
            }
            foreach (KeyValuePair<BasketItem, decimal> pair in fullUnits)
            {
                BasketItem taken = PromotionDiscountShare.take(pretreatorContext, pair.Key, pair.Value, true);
                PromotionDiscountShare.addNone(dcg, taken);
            }
            result.addDiscountCompositeGroup(dcg);
            return true;
        }

        private static void add(Dictionary<BasketItem, decimal> units, BasketItem basketItem)
        {
            decimal quantity;
            units.TryGetValue(basketItem, out quantity);
            units[basketItem] = quantity + 1;
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionSecondProductHalfPriceGroup group = (PromotionSecondProductHalfPriceGroup)items[i];
                List<BasketItem> basketItems = getSelectedBasketItems(context, group, context.Basket.BasketItems);
                if (basketItems.Sum(b => b.Quantity) < 2)
                {
                    handlerContext.addPromotionReason(new PromotionReason(group, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                }
            }
        }

        public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
        {
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, false);
            basketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, dcg);
            return getSelectedBasketItems(context, (PromotionSecondProductHalfPriceGroup)promotion, basketItems);
        }

        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            return getSelectedBasketItems(context, (PromotionSecondProductHalfPriceGroup)promotion, new List<BasketItem> { basketItem }).Count > 0;
        }

        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionSecondProductHalfPriceGroup group = (PromotionSecondProductHalfPriceGroup)promotion;
            PromotionProductScope scope = new PromotionProductScope(group);
            if (group.PromotionSecondProductHalfPrices.Count > 0)
            {
                scope.IncludeProductUids.AddRange(group.PromotionSecondProductHalfPrices.Select(i => i.ProductUid));
            }
            else
            {
                PromotionProductSelectionFilter.buildProductScope(scope, getSelectionRule(context, group));
            }
            return scope;
        }

        /// <summary>
        /// The listed products, else the products of the selection rule.
        /// </summary>
        private List<BasketItem> getSelectedBasketItems(DiscountContext context, PromotionSecondProductHalfPriceGroup group, List<BasketItem> basketItems)
        {
            if (group.PromotionSecondProductHalfPrices.Count > 0)
            {
                List<long> productUids = group.PromotionSecondProductHalfPrices.Select(i => i.ProductUid).ToList();
                return basketItems.Where(i => productUids.Contains(i.ProductUid)).ToList();
            }
            return PromotionProductSelectionFilter.filter(basketItems, getSelectionRule(context, group), group);
        }

        private PromotionProductSelectionRule getSelectionRule(DiscountContext context, PromotionSecondProductHalfPriceGroup group)
        {
            if (group.PromotionProductSelectionRule == null && group.PromotionProductSelectionRuleUid.GetValueOrDefault() > 0)
            {
                group.PromotionProductSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(group.PromotionProductSelectionRuleUid, context.UserId);
            }
            return group.PromotionProductSelectionRule;
        }
    }
}
