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
    /// 满额换购(套餐): once the selected products (the redemption products left out) reach
    /// RequireTotalAmount of original money, OptionQuantity units from each option package can be
    /// had for RedemptionPrice together; with IsWholeMulti once per whole multiple of the amount,
    /// up to LimitTimes. LimitSameProduct takes a package's units from one product. The
    /// qualifying lines are taken by the promotion too. This rule takes the groups required by
    /// amount; the one in promotion.galtebex those required by quantity.
    /// </summary>
    public class PromotionProductRedemptionWithOptionPackageRule : PromotionDSLRule
    {
        /// <summary>换购条件: 2 按件数, otherwise 按金额</summary>
        protected const int REQUIRE_TYPE_QUANTITY = 2;

        public PromotionProductRedemptionWithOptionPackageRule()
        {
        }

        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_PRODUCT_REDEMPTION;
        }

        /// <summary>
        /// Whether this rule takes the groups of the requirement type.
        /// </summary>
        protected virtual bool isOwnRequireType(int? requireType)
        {
            return requireType.GetValueOrDefault() != REQUIRE_TYPE_QUANTITY;
        }

        /// <summary>
        /// What the qualifying lines bring toward the requirement: their original usable money.
        /// </summary>
        protected virtual decimal getRequireValue(DiscountModel discountModel, List<BasketItem> basketItems)
        {
            return BasketItemUtil.totalOriginalUsableMoney(discountModel, null, null, basketItems);
        }

        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionProductRedemptionGroup> promotions = DataProviderManager.DataProvider.getPromotionProductRedemptionGroups(userId, date, promotionCouponUid);
            return promotions.Where(p => isOwnRequireType(p.RequireType)).Cast<PromotionRuleConfiguration>().ToList();
        }

        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionProductRedemptionGroup>() : promotion);
            return new DiscountCompositeGroup(discountModel);
        }

        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionProductRedemptionGroup group = (PromotionProductRedemptionGroup)item;
            int times = group.LimitTimes.GetValueOrDefault() > 0 ? group.LimitTimes.Value : int.MaxValue;
            return PromotionDiscountShare.couponTimes(context, group, times);
        }

        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            PromotionProductRedemptionGroup promotion = pretreatorContext.PromotionRule as PromotionProductRedemptionGroup;
            List<BasketItem> basketItems = pretreatorContext.BasketItems.Where(i => i.UsableQuantity > 0).ToList();
            List<long> redemptionUids = getRedemptionProductUids(promotion);
            List<BasketItem> requireItems = getRequireBasketItems(context, promotion, basketItems);
            List<BasketItem> redemptionItems = basketItems.Where(i => redemptionUids.Contains(i.ProductUid)).ToList();
            result.HandlerContext.SortCalculator.sort(redemptionItems, BasketItemSortType.DESC);

            int times = Math.Min(getEarnedTimes(promotion, requireItems), pretreatorContext.StackableTimes);
            if (times <= 0)
            {
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.MoneyRequire));
                return false;
            }
            Dictionary<BasketItem, decimal> available = redemptionItems.ToDictionary(i => i, i => i.UsableQuantity);
            List<Dictionary<BasketItem, decimal>> sets = new List<Dictionary<BasketItem, decimal>>();
            for (int t = 0; t < times; t++)
            {
                Dictionary<BasketItem, decimal> set = matchPackages(promotion, redemptionItems, available);
                if (set == null)
                {
                    break;
                }
                sets.Add(set);
            }
            if (sets.Count == 0)
            {
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.BasketItem));
                return false;
            }
            if (!pretreatorContext.DoPromotion)
            {
                return true;
            }

            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, true);
            dcg.addUseCount(sets.Count);
            if (pretreatorContext.ExpectedRuleItem != null)
            {
                dcg.addExpectedRuleItem(new ExpectedMatchedRuleItem(pretreatorContext.ExpectedRuleItem, sets.Count));
            }
            foreach (Dictionary<BasketItem, decimal> set in sets)
            {
                List<BasketItem> taken = set.Select(e => PromotionDiscountShare.take(pretreatorContext, e.Key, e.Value, false)).ToList();
                decimal money = BasketItemUtil.totalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null, taken);
                decimal discountMoney = Math.Max(money - promotion.RedemptionPrice.GetValueOrDefault(), 0);
                PromotionDiscountShare.shareMoney(dcg, taken, DiscountType.PROMOTION_PRODUCT_REDEMPTION, discountMoney);
            }
            foreach (BasketItem basketItem in requireItems)
            {
                if (basketItem.UsableQuantity > 0)
                {
                    PromotionDiscountShare.addNone(dcg, PromotionDiscountShare.take(pretreatorContext, basketItem, basketItem.UsableQuantity));
                }
            }
            result.addDiscountCompositeGroup(dcg);
            return true;
        }

        /// <summary>
        /// How many redemptions the qualifying lines earn.
        /// </summary>
        protected int getEarnedTimes(PromotionProductRedemptionGroup promotion, List<BasketItem> requireItems)
        {
            decimal value = getRequireValue(new DiscountModel(getDiscountModelType(), promotion), requireItems);
            decimal require = promotion.RequireTotalAmount.GetValueOrDefault();
            if (require <= 0)
            {
                return 1;
            }
            if (value < require)
            {
                return 0;
            }
            int times = promotion.IsWholeMulti ? (int)Math.Floor(value / require) : 1;
            return promotion.LimitTimes.GetValueOrDefault() > 0 ? Math.Min(times, promotion.LimitTimes.Value) : times;
        }

        /// <summary>
        /// One redemption: OptionQuantity units from each package, or null.
        /// </summary>
        private Dictionary<BasketItem, decimal> matchPackages(PromotionProductRedemptionGroup promotion, List<BasketItem> redemptionItems, Dictionary<BasketItem, decimal> available)
        {
            Dictionary<BasketItem, decimal> working = new Dictionary<BasketItem, decimal>(available);
            Dictionary<BasketItem, decimal> set = new Dictionary<BasketItem, decimal>();
            foreach (PromotionOptionPackage package in promotion.PromotionOptionPackages)
            {
                decimal need = package.OptionQuantity.GetValueOrDefault(1);
                List<long> productUids = package.PromotionProductRedemptions.Select(i => i.ProductUid).ToList();
                List<BasketItem> candidates = redemptionItems.Where(i => productUids.Contains(i.ProductUid)).ToList();
                if (promotion.LimitSameProduct)
                {
                    long productUid = candidates.Select(i => i.ProductUid).FirstOrDefault(uid => candidates.Where(i => i.ProductUid == uid).Sum(i => working[i]) >= need);
                    candidates = candidates.Where(i => i.ProductUid == productUid).ToList();
                }
                foreach (BasketItem basketItem in candidates)
                {
                    decimal take = Math.Min(working[basketItem], need);
                    if (take <= 0)
                    {
                        continue;
                    }
                    working[basketItem] -= take;
                    decimal taken;
                    set.TryGetValue(basketItem, out taken);
                    set[basketItem] = taken + take;
                    need -= take;
                    if (need <= 0)
                    {
                        break;
                    }
                }
                if (need > 0)
                {
                    return null;
                }
            }
            if (set.Count == 0)
            {
                return null;
            }
            foreach (KeyValuePair<BasketItem, decimal> entry in working)
            {
                available[entry.Key] = entry.Value;
            }
            return set;
        }

        /// <summary>
        /// 可换购提示: for each package, the units the earned redemptions still allow beyond those
        /// in the basket.
        /// </summary>
        public List<PromotionRedemptionMatch> buildPromotion(DiscountContext context, DiscountResult result, PromotionProductRedemptionGroup promotion, List<BasketItem> basketItems, int usedTimes)
        {
            List<PromotionRedemptionMatch> matches = new List<PromotionRedemptionMatch>();
            List<BasketItem> requireItems = getRequireBasketItems(context, promotion, basketItems);
            int times = getEarnedTimes(promotion, requireItems) - usedTimes;
            if (times <= 0)
            {
                return matches;
            }
            foreach (PromotionOptionPackage package in promotion.PromotionOptionPackages)
            {
                List<long> productUids = package.PromotionProductRedemptions.Select(i => i.ProductUid).ToList();
                decimal have = basketItems.Where(i => productUids.Contains(i.ProductUid)).Sum(i => i.Quantity);
                decimal need = package.OptionQuantity.GetValueOrDefault(1) * times - have;
                if (need > 0)
                {
                    matches.Add(new PromotionRedemptionMatch(promotion, package, need));
                }
            }
            return matches;
        }

        private static List<long> getRedemptionProductUids(PromotionProductRedemptionGroup promotion)
        {
            return promotion.PromotionOptionPackages.SelectMany(p => p.PromotionProductRedemptions).Select(i => i.ProductUid).Distinct().ToList();
        }

        /// <summary>
        /// The lines of the selection rule that count toward the requirement (the redemption
        /// products are left out).
        /// </summary>
        private List<BasketItem> getRequireBasketItems(DiscountContext context, PromotionProductRedemptionGroup promotion, List<BasketItem> basketItems)
        {
            List<long> redemptionUids = getRedemptionProductUids(promotion);
            List<BasketItem> items = basketItems.Where(i => !redemptionUids.Contains(i.ProductUid)).ToList();
            return PromotionProductSelectionFilter.filter(items, getSelectionRule(context, promotion), promotion);
        }

        private PromotionProductSelectionRule getSelectionRule(DiscountContext context, PromotionProductRedemptionGroup promotion)
        {
            if (promotion.PromotionProductSelectionRule == null && promotion.PromotionProductSelectionRuleUid.GetValueOrDefault() > 0)
            {
                promotion.PromotionProductSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.PromotionProductSelectionRuleUid, context.UserId);
            }
            return promotion.PromotionProductSelectionRule;
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionProductRedemptionGroup group = (PromotionProductRedemptionGroup)items[i];
                if (group.PromotionOptionPackages.Count == 0 || getRequireBasketItems(context, group, context.Basket.BasketItems).Count == 0)
                {
                    handlerContext.addPromotionReason(new PromotionReason(group, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                }
            }
        }

        public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
        {
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, false);
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, dcg);
        }

        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            PromotionProductRedemptionGroup group = (PromotionProductRedemptionGroup)promotion;
            return getRedemptionProductUids(group).Contains(basketItem.ProductUid)
                || getRequireBasketItems(context, group, new List<BasketItem> { basketItem }).Count > 0;
        }

        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionProductRedemptionGroup group = (PromotionProductRedemptionGroup)promotion;
            PromotionProductScope scope = new PromotionProductScope(group);
            PromotionProductSelectionFilter.buildProductScope(scope, getSelectionRule(context, group));
            scope.IncludeProductUids.AddRange(getRedemptionProductUids(group));
            return scope;
        }
    }
}
