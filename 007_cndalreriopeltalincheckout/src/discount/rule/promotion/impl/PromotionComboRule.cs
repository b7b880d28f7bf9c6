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
    /// 特价组合(套餐): a set of the combo's fixed products in their quantities plus, from each
    /// option package, OptionQuantity units of its products is sold at the combo price (the
    /// coupon combo price when the coupon is added) plus the extra charges of the chosen
    /// options. Sets are taken as long as the basket holds them. Combos that are not matched
    /// automatically (the group, the line, or config 181 off) apply only when the cashier chose
    /// them.
    /// </summary>
    public class PromotionComboRule : PromotionDSLRule
    {
        public PromotionComboRule()
        {
        }

        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_COMBO;
        }

        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionComboGroup> promotions = DataProviderManager.DataProvider.getPromotionComboGroups(userId, date, promotionCouponUid);
            return promotions.Cast<PromotionRuleConfiguration>().ToList();
        }

        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionComboGroup>() : promotion);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(discountModel);
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            return dcg;
        }

        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionComboGroup group = (PromotionComboGroup)item;
            if (group.OpenCouponComboPrice && group.isOpenPromotionCoupon() && context.DiscountCredential.getCouponSize(group.PromotionCoupon.Uid) <= 0)
            {
                // Without its coupon the combo still sells at its own price.
                return int.MaxValue;
            }
            return PromotionDiscountShare.couponTimes(context, group, int.MaxValue);
        }

        public override bool checkCalculate(DiscountContext context, DiscountResult result, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionComboGroup group = (PromotionComboGroup)promotion;
            if (expectedItem != null && expectedItem.Selected)
            {
                return true;
            }
            return !group.NotAutoMatchCombo && DiscountSwitch.comboShallAutoMatch(context.UserId);
        }

        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            PromotionComboGroup promotion = pretreatorContext.PromotionRule as PromotionComboGroup;
            bool chosen = pretreatorContext.ExpectedRuleItem != null && pretreatorContext.ExpectedRuleItem.Selected;
            List<BasketItem> basketItems = pretreatorContext.BasketItems.Where(i => chosen || !i.NotAutoMatchCombo).ToList();
            // Dearer options first, so that a set takes the most the combo price covers.
            result.HandlerContext.SortCalculator.sort(basketItems, BasketItemSortType.DESC);

            Dictionary<BasketItem, decimal> available = basketItems.ToDictionary(i => i, i => i.UsableQuantity);
            List<Dictionary<BasketItem, decimal>> sets = new List<Dictionary<BasketItem, decimal>>();
            List<decimal> additions = new List<decimal>();
            while (sets.Count < pretreatorContext.StackableTimes)
            {
                decimal addition;
                Dictionary<BasketItem, decimal> set = matchSet(promotion, basketItems, available, out addition);
                if (set == null)
                {
                    break;
                }
                sets.Add(set);
                additions.Add(addition);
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

            decimal comboPrice = promotion.OpenCouponComboPrice && promotion.isOpenPromotionCoupon()
                && context.DiscountCredential.getCouponSize(promotion.PromotionCoupon.Uid) > 0 ? promotion.CouponComboPrice : promotion.ComboPrice;
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, true);
            dcg.addUseCount(sets.Count);
            if (pretreatorContext.ExpectedRuleItem != null)
            {
                dcg.addExpectedRuleItem(new ExpectedMatchedRuleItem(pretreatorContext.ExpectedRuleItem, sets.Count));
            }
            for (int s = 0; s < sets.Count; s++)
            {
                List<BasketItem> taken = sets[s].Select(e => PromotionDiscountShare.take(pretreatorContext, e.Key, e.Value)).ToList();
                decimal money = BasketItemUtil.totalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null, taken);
                decimal discountMoney = Math.Max(money - (comboPrice + additions[s]), 0);
                PromotionDiscountShare.shareMoney(dcg, taken, DiscountType.PROMOTION_COMBO, discountMoney);
            }
            result.addDiscountCompositeGroup(dcg);
            return true;
        }

        /// <summary>
        /// One set from the available quantities (which it lowers), or null when the basket no
        /// longer holds one.
        /// </summary>
        private Dictionary<BasketItem, decimal> matchSet(PromotionComboGroup promotion, List<BasketItem> basketItems, Dictionary<BasketItem, decimal> available, out decimal addition)
        {
            addition = 0;
            Dictionary<BasketItem, decimal> working = new Dictionary<BasketItem, decimal>(available);
            Dictionary<BasketItem, decimal> set = new Dictionary<BasketItem, decimal>();
            foreach (PromotionCombo combo in promotion.PromotionCombos.Where(c => c.PromotionOptionPackageUid <= 0))
            {
                if (!takeUnits(basketItems, working, set, combo.ProductUid, combo.ProductQuantity))
                {
                    return null;
                }
                addition += combo.AdditionMoney.GetValueOrDefault() * combo.ProductQuantity;
            }
            foreach (PromotionOptionPackage package in promotion.PromotionOptionPackages)
            {
                decimal need = package.OptionQuantity.GetValueOrDefault(1);
                foreach (PromotionCombo combo in package.PromotionCombos)
                {
                    decimal have = basketItems.Where(i => i.ProductUid == combo.ProductUid).Sum(i => working[i]);
                    decimal quantity = Math.Min(have, need);
                    if (quantity <= 0)
                    {
                        continue;
                    }
                    takeUnits(basketItems, working, set, combo.ProductUid, quantity);
                    addition += combo.AdditionMoney.GetValueOrDefault() * quantity;
                    need -= quantity;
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

        private static bool takeUnits(List<BasketItem> basketItems, Dictionary<BasketItem, decimal> working, Dictionary<BasketItem, decimal> set, long productUid, decimal quantity)
        {
            foreach (BasketItem basketItem in basketItems.Where(i => i.ProductUid == productUid))
            {
                decimal take = Math.Min(working[basketItem], quantity);
                if (take <= 0)
                {
                    continue;
                }
                working[basketItem] -= take;
                decimal taken;
                set.TryGetValue(basketItem, out taken);
                set[basketItem] = taken + take;
                quantity -= take;
                if (quantity <= 0)
                {
                    return true;
                }
            }
            return quantity <= 0;
        }

        private static List<long> getProductUids(PromotionComboGroup group)
        {
            return group.PromotionCombos.Select(c => c.ProductUid)
                .Concat(group.PromotionOptionPackages.SelectMany(p => p.PromotionCombos).Select(c => c.ProductUid))
                .Distinct().ToList();
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionComboGroup group = (PromotionComboGroup)items[i];
                List<long> productUids = getProductUids(group);
                if (productUids.Count == 0 || !context.Basket.BasketItems.Any(b => productUids.Contains(b.ProductUid)))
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
            List<long> productUids = getProductUids((PromotionComboGroup)promotion);
            return basketItems.Where(i => productUids.Contains(i.ProductUid)).ToList();
        }

        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            return getProductUids((PromotionComboGroup)promotion).Contains(basketItem.ProductUid);
        }

        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionProductScope scope = new PromotionProductScope(promotion);
            scope.IncludeProductUids.AddRange(getProductUids((PromotionComboGroup)promotion));
            return scope;
        }
    }
}
