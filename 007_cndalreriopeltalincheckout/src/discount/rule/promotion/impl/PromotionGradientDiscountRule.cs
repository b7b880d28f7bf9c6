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
    /// 梯度折扣: the highest tier whose RequireValue the selected products reach (their quantity,
    /// or their money with DiscountCriteria 2; counted over the count-scope products when that
    /// is open) gives its discount to those products: a rate (DiscountMethod 1), money off
    /// (2, shared over the lines) or a special total price (3). With LimitSameProduct each
    /// product reaches its tier by itself.
    /// </summary>
    public class PromotionGradientDiscountRule : PromotionDSLRule
    {
        private const int CRITERIA_AMOUNT = 2;
        private const int METHOD_DISCOUNT = 1;
        private const int METHOD_DEDUCT = 2;
        private const int METHOD_SPECIAL = 3;

        public PromotionGradientDiscountRule()
        {
        }

        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_GRADIENT_DISCOUNT;
        }

        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionGradientDiscount> promotions = DataProviderManager.DataProvider.getPromotionGradientDiscounts(userId, date, promotionCouponUid);
            return promotions.Cast<PromotionRuleConfiguration>().ToList();
        }

        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionGradientDiscount>() : promotion);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(discountModel);
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            return dcg;
        }

        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            return PromotionDiscountShare.couponTimes(context, item, 1);
        }

        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            PromotionGradientDiscount promotion = pretreatorContext.PromotionRule as PromotionGradientDiscount;
            List<BasketItem> basketItems = pretreatorContext.BasketItems.Where(i => i.UsableQuantity > 0).ToList();
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), promotion);

            List<List<BasketItem>> pools = promotion.LimitSameProduct.GetValueOrDefault() == 1
                ? basketItems.GroupBy(i => i.ProductUid).Select(g => g.ToList()).ToList()
                : new List<List<BasketItem>> { basketItems };
            Dictionary<List<BasketItem>, PromotionGradientDiscountItem> tiers = new Dictionary<List<BasketItem>, PromotionGradientDiscountItem>();
            foreach (List<BasketItem> pool in pools)
            {
                PromotionGradientDiscountItem tier = getTier(context, promotion, discountModel, pool);
                if (tier != null)
                {
                    tiers[pool] = tier;
                }
            }
            if (tiers.Count == 0)
            {
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, promotion.DiscountCriteria == CRITERIA_AMOUNT ? PromotionReasonType.MoneyRequire : PromotionReasonType.BasketItem));
                return false;
            }
            if (!pretreatorContext.DoPromotion)
            {
                return true;
            }

            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, true);
            dcg.addUseCount(1);
            if (pretreatorContext.ExpectedRuleItem != null)
            {
                dcg.addExpectedRuleItem(new ExpectedMatchedRuleItem(pretreatorContext.ExpectedRuleItem, 1));
            }
            foreach (KeyValuePair<List<BasketItem>, PromotionGradientDiscountItem> entry in tiers)
            {
                List<BasketItem> taken = entry.Key.Select(i => PromotionDiscountShare.take(pretreatorContext, i, i.UsableQuantity)).ToList();
                doDiscount(dcg, promotion, entry.Value, taken);
            }
            result.addDiscountCompositeGroup(dcg);
            return true;
        }

        private void doDiscount(DiscountCompositeGroup dcg, PromotionGradientDiscount promotion, PromotionGradientDiscountItem tier, List<BasketItem> basketItems)
        {
            decimal totalMoney = BasketItemUtil.totalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null, basketItems);
            if (promotion.DiscountMethod == METHOD_DEDUCT)
            {
                decimal money = Math.Min(tier.DeductAmount.GetValueOrDefault(), totalMoney);
                PromotionDiscountShare.shareMoney(dcg, basketItems, DiscountType.PROMOTION_GRADIENT_DISCOUNT, money);
            }
            else if (promotion.DiscountMethod == METHOD_SPECIAL)
            {
                decimal money = Math.Max(totalMoney - tier.SpecialAmount.GetValueOrDefault(), 0);
                PromotionDiscountShare.shareMoney(dcg, basketItems, DiscountType.PROMOTION_GRADIENT_DISCOUNT, money);
            }
            else
            {
                foreach (BasketItem basketItem in basketItems)
                {
                    PromotionDiscountShare.addRate(dcg, basketItem, DiscountType.PROMOTION_GRADIENT_DISCOUNT, tier.Discount.GetValueOrDefault(100));
                }
            }
        }

        /// <summary>
        /// The highest tier the lines reach, or null.
        /// </summary>
        private PromotionGradientDiscountItem getTier(DiscountContext context, PromotionGradientDiscount promotion, DiscountModel discountModel, List<BasketItem> basketItems)
        {
            List<BasketItem> countItems = basketItems;
            if (promotion.OpenCountScope && promotion.CountScopeSelectionRuleUid > 0)
            {
                if (promotion.CountScopeSelectionRule == null)
                {
                    promotion.CountScopeSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.CountScopeSelectionRuleUid, context.UserId);
                }
                countItems = PromotionProductSelectionFilter.filter(basketItems, promotion.CountScopeSelectionRule, promotion);
            }
            decimal value = promotion.DiscountCriteria == CRITERIA_AMOUNT
                ? BasketItemUtil.totalUsableMoney(discountModel, DiscountMode.Enjoy_Promotion, null, countItems)
                : countItems.Sum(i => i.UsableQuantity);
            return promotion.PromotionGradientDiscountItems
                .Where(i => value > 0 && i.RequireValue <= value)
                .OrderByDescending(i => i.RequireValue)
                .FirstOrDefault();
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionGradientDiscount promotion = (PromotionGradientDiscount)items[i];
                if (promotion.PromotionGradientDiscountItems == null || promotion.PromotionGradientDiscountItems.Count == 0
                    || getSelectedBasketItems(context, promotion, context.Basket.BasketItems).Count == 0)
                {
                    handlerContext.addPromotionReason(new PromotionReason(promotion, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                }
            }
        }

        public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
        {
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, false);
            basketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, dcg);
            return getSelectedBasketItems(context, (PromotionGradientDiscount)promotion, basketItems);
        }

        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            return getSelectedBasketItems(context, (PromotionGradientDiscount)promotion, new List<BasketItem> { basketItem }).Count > 0;
        }

        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionGradientDiscount gradient = (PromotionGradientDiscount)promotion;
            PromotionProductScope scope = new PromotionProductScope(gradient);
            PromotionProductSelectionFilter.buildProductScope(scope, getSelectionRule(context, gradient));
            return scope;
        }

        private List<BasketItem> getSelectedBasketItems(DiscountContext context, PromotionGradientDiscount promotion, List<BasketItem> basketItems)
        {
            return PromotionProductSelectionFilter.filter(basketItems, getSelectionRule(context, promotion), promotion);
        }

        private PromotionProductSelectionRule getSelectionRule(DiscountContext context, PromotionGradientDiscount promotion)
        {
            if (promotion.PromotionProductSelectionRule == null && promotion.PromotionProductSelectionRuleUid > 0)
            {
                promotion.PromotionProductSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.PromotionProductSelectionRuleUid, context.UserId);
            }
            return promotion.PromotionProductSelectionRule;
        }
    }
}
