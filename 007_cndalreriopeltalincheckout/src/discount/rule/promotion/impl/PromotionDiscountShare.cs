using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl
{
    /// <summary>
    /// What the cash-back, combo, gradient, half-price and redemption rules share: taking part of
    /// a line for a promotion, and writing a discount detail on the lines it took.
    /// </summary>
    internal static class PromotionDiscountShare
    {
        /// <summary>
        /// Splits the quantity off the line (the whole line when it covers it) and moves it to
        /// the promotion's items.
        /// </summary>
        internal static BasketItem take(DiscountPretreatorContext pretreatorContext, BasketItem basketItem, decimal quantity, bool splitWithHighPrice = true)
        {
            BasketItem taken = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItem, quantity, splitWithHighPrice);
            if (taken != basketItem)
            {
                basketItem.UsableQuantity = System.Math.Max(basketItem.UsableQuantity - quantity, 0);
                taken.UsableQuantity = 0;
            }
            else
            {
                basketItem.UsableQuantity = 0;
            }
            pretreatorContext.moveToTrg(taken);
            return taken;
        }

        /// <summary>
        /// A detail that takes discountMoney off the line's money that enjoys promotions.
        /// </summary>
        internal static DiscountComposite addMoney(DiscountCompositeGroup dcg, BasketItem basketItem, DiscountType discountType, decimal discountMoney)
        {
            decimal credentialPrice = basketItem.getTotalPrice(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
            decimal credentialMoney = basketItem.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
            DiscountComposite dc = new DiscountComposite(dcg, basketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            dc.CalculateType = CalculateType.Money;
            dc.DiscountType = discountType;
            dc.Quantity = basketItem.Quantity;
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = credentialMoney;
            dc.DiscountMoney = discountMoney;
            BasketItemUtil.calByMoney(dc);
            basketItem.addDiscountComposite(dc);
            return dc;
        }

        /// <summary>
        /// A detail that leaves the line at rate percent of its price.
        /// </summary>
        internal static DiscountComposite addRate(DiscountCompositeGroup dcg, BasketItem basketItem, DiscountType discountType, decimal rate)
        {
            DiscountComposite dc = new DiscountComposite(dcg, basketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            dc.CalculateType = CalculateType.Discount;
            dc.DiscountType = discountType;
            dc.Quantity = basketItem.Quantity;
            dc.CredentialPrice = basketItem.getTotalPrice(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
            dc.CredentialMoney = basketItem.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
            dc.Discount = rate;
            BasketItemUtil.calByDiscount(dc);
            basketItem.addDiscountComposite(dc);
            return dc;
        }

        /// <summary>
        /// Shares discountMoney over the lines in proportion to their money; the last line takes
        /// the remainder, so the details add up to discountMoney exactly.
        /// </summary>
        internal static void shareMoney(DiscountCompositeGroup dcg, IList<BasketItem> basketItems, DiscountType discountType, decimal discountMoney)
        {
            decimal totalMoney = basketItems.Sum(i => i.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null));
            decimal rest = discountMoney;
            for (int i = 0; i < basketItems.Count; i++)
            {
                BasketItem basketItem = basketItems[i];
                decimal money = basketItem.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion, null);
                decimal share = i == basketItems.Count - 1 || totalMoney == 0 ? rest : NumberUtil.getMoneyAfterRound(discountMoney * money / totalMoney);
                share = System.Math.Min(share, rest);
                addMoney(dcg, basketItem, discountType, share);
                rest -= share;
            }
        }

        /// <summary>
        /// A detail of no discount: the line is taken by the promotion (it counted toward it).
        /// </summary>
        internal static void addNone(DiscountCompositeGroup dcg, BasketItem basketItem)
        {
            addMoney(dcg, basketItem, DiscountType.NONE, 0);
        }

        /// <summary>
        /// The stacking allowed by coupons: one use per coupon of a coupon promotion (none without
        /// its coupon), else the given times.
        /// </summary>
        internal static int couponTimes(DiscountContext context, domain.PromotionRuleConfiguration promotion, int times)
        {
            if (!promotion.isOpenPromotionCoupon())
            {
                return times;
            }
            int couponSize = context.DiscountCredential.getCouponSize(promotion.PromotionCoupon.Uid);
            if (couponSize <= 0)
            {
                return 0;
            }
            int perCoupon = promotion.couponToTimes();
            return perCoupon == int.MaxValue ? times : System.Math.Min(times, couponSize * perCoupon);
        }
    }
}
