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
    /// 满额返现: every RequireAmount of the selected products' money gives BackAmount off, up to
    /// StackableQuantity times (once when unset). The money off is shared over those lines.
    /// </summary>
    public class PromotionCashBackRule : PromotionDSLRule
    {
        public PromotionCashBackRule()
        {
        }

        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_CASH_BACK;
        }

        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionCashBack> promotions = DataProviderManager.DataProvider.getPromotionCashBacks(userId, date, promotionCouponUid);
            return promotions.Cast<PromotionRuleConfiguration>().ToList();
        }

        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionCashBack>() : promotion);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(discountModel);
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            return dcg;
        }

        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionCashBack cashBack = (PromotionCashBack)item;
            int stackableTimes = cashBack.StackableQuantity.GetValueOrDefault() > 0 ? cashBack.StackableQuantity.Value : 1;
            return PromotionDiscountShare.couponTimes(context, cashBack, stackableTimes);
        }

        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            PromotionCashBack promotion = pretreatorContext.PromotionRule as PromotionCashBack;
            List<BasketItem> basketItems = new List<BasketItem>(pretreatorContext.BasketItems);
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), promotion);

            decimal totalMoney = BasketItemUtil.totalUsableMoney(discountModel, DiscountMode.Enjoy_Promotion, null, basketItems);
            int times = promotion.RequireAmount <= 0 ? 1 : (int)Math.Floor(totalMoney / promotion.RequireAmount);
            times = Math.Min(times, pretreatorContext.StackableTimes);
            if (times <= 0 || totalMoney <= 0)
            {
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.MoneyRequire));
                return false;
            }
            if (!pretreatorContext.DoPromotion)
            {
                return true;
            }

            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context, promotion, true);
            dcg.addUseCount(times);
            if (pretreatorContext.ExpectedRuleItem != null)
            {
                dcg.addExpectedRuleItem(new ExpectedMatchedRuleItem(pretreatorContext.ExpectedRuleItem, times));
            }
            List<BasketItem> taken = new List<BasketItem>();
            foreach (BasketItem basketItem in basketItems)
            {
                if (basketItem.UsableQuantity > 0)
                {
                    taken.Add(PromotionDiscountShare.take(pretreatorContext, basketItem, basketItem.UsableQuantity));
                }
            }
            // The money back never exceeds the money of the lines.
            decimal backMoney = Math.Min(promotion.BackAmount * times, BasketItemUtil.totalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null, taken));
            PromotionDiscountShare.shareMoney(dcg, taken, DiscountType.PROMOTION_CASH_BACK, backMoney);
            result.addDiscountCompositeGroup(dcg);
            return true;
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionCashBack promotion = (PromotionCashBack)items[i];
                if (getSelectedBasketItems(context, promotion, context.Basket.BasketItems).Count == 0)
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
            return getSelectedBasketItems(context, (PromotionCashBack)promotion, basketItems);
        }

        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            return getSelectedBasketItems(context, (PromotionCashBack)promotion, new List<BasketItem> { basketItem }).Count > 0;
        }

        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionCashBack cashBack = (PromotionCashBack)promotion;
            PromotionProductScope scope = new PromotionProductScope(cashBack);
            PromotionProductSelectionFilter.buildProductScope(scope, getSelectionRule(context, cashBack));
            return scope;
        }

        private List<BasketItem> getSelectedBasketItems(DiscountContext context, PromotionCashBack promotion, List<BasketItem> basketItems)
        {
            return PromotionProductSelectionFilter.filter(basketItems, getSelectionRule(context, promotion), promotion);
        }

        private PromotionProductSelectionRule getSelectionRule(DiscountContext context, PromotionCashBack promotion)
        {
            if (promotion.PromotionProductSelectionRule == null && promotion.PromotionProductSelectionRuleUid.GetValueOrDefault() > 0)
            {
                promotion.PromotionProductSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.PromotionProductSelectionRuleUid, context.UserId);
            }
            return promotion.PromotionProductSelectionRule;
        }
    }
}
