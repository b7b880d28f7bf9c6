/*
 * Applies payment-linked rate adjustments from the context's AdditionalRatePriceItems to the order
 * total and spreads the resulting money over the basket. calculate walks those items and hands
 * each one to tryHandleDiscount. tryHandleDiscount builds one composite group per item, computes a
 * signed amount from the current total and splits it across basket items in proportion to their
 * money. addDiscount then splits each item's share into its part outside promotions and the rest,
 * and records every part as a money-type composite on the item. With DoCal off, the code only
 * reports whether any adjustment would apply.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;

namespace cn.dalrerio.peltalin.checkout.discount.rule {
    public class PaymentDiscountRule : SingleDiscountRule, DiscountRule {
        public PaymentDiscountRule() {
        }

        /// <summary>
        /// Adds this instance to the DiscountRegistrator singleton.
        /// </summary>
        public void init() {
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType() {
            return DiscountModelType.PAYMENT_DISCOUNT;
        }

        /// <summary>
        /// Each call returns a new group with a fresh PAYMENT_DISCOUNT model, so every additional
        /// item gets its own group.
        /// </summary>
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context) {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }


        /// <summary>
        /// Returns a new list holding the same items, so nothing is filtered out and callers can
        /// change the list without touching the input.
        /// </summary>
        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems) {
            return new List<BasketItem>(basketItems);
        }

        /// <summary>
        /// Returns false for a null or empty item list; otherwise returns true when at least one
        /// item applied.
        /// </summary>
        public virtual bool calculate(DiscountContext context, DiscountResult result) {
            if (context.AdditionalRatePriceItems == null || context.AdditionalRatePriceItems.Count == 0) {
                return false;
            }
            bool isSuccess = false;
            foreach (AdditionalRatePriceItem additionalItem in context.AdditionalRatePriceItems) {
                if (tryHandleDiscount(context, result, additionalItem) == true) {
                    isSuccess = true;
                    // In check-only mode the first item that would apply is enough to answer, so
                    // the loop stops there.
                    if (result.HandlerContext.DoCal == false) {
                        return true;
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// An item with no rate, or an order total of zero, contributes nothing and reports false.
        /// </summary>
        private bool tryHandleDiscount(DiscountContext context, DiscountResult result, AdditionalRatePriceItem additionalItem) {
            if (additionalItem.Rate == null || additionalItem.Rate == 0) {
                return false;
            }
            decimal price = result.getTotalMoney();
            if (price == 0) {
                return false;
            }
            // Check-only mode stops here, before any group is built or added to the result.
            if (result.HandlerContext.DoCal == false) {
                return true;
            }
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
            // The item's name keys the group, which keeps the adjustments of different items
            // apart.
            discountCompositeGroup.DiscountModel.ModelKey = additionalItem.Name;
            discountCompositeGroup.addUseCount(1);
            // The amount is the negated total times the rate as a percent: a total of 200 and a
            // rate of 5 give -10, so a positive rate yields negative discount money that raises
            // what is paid.
            decimal priceAfterAddition = -1 * price;
            decimal discountMoney = NumberUtil.getMoneyAfterRound(priceAfterAddition * (decimal)additionalItem.Rate / 100);
            decimal moneyTotalDone = 0;
            decimal itemTotalMoney = 0;
            foreach (BasketItem basketItem in result.DiscountBasketItems) {
                decimal itemMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel);
                if (itemMoney == 0) {
                    continue;
                }
                decimal itemDiscountMoney = 0;
                itemTotalMoney += itemMoney;
                // When the running sum reaches the total exactly, this item takes whatever is
                // left, so the shares add up to the whole amount: -10 spread over items of 30 and
                // 70 gives -3 for the first item, then -10 - (-3) = -7 for the second.
                if (itemTotalMoney.CompareTo(price) == 0) {
                    itemDiscountMoney = discountMoney - moneyTotalDone;
                }
                else {
                    // Earlier items get a rounded share in proportion to their money.
                    itemDiscountMoney = NumberUtil.getMoneyAfterRound(discountMoney * itemMoney / price);
                }
                moneyTotalDone += itemDiscountMoney;
                addDiscount(discountCompositeGroup, basketItem, itemDiscountMoney);
            }
            result.addDiscountCompositeGroup(discountCompositeGroup);
            return true;
        }


        // 活动不参与的商品先平摊优惠，减少不支持价格精度的问题
        private void addDiscount(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, decimal discountMoney) {
            // The share was computed in proportion to this same total, which is non-zero because
            // the caller skips zero-money items. The part outside promotions is split off first: a
            // share of -7 on 70, with 20 outside promotions, gives -2 and leaves -5 for the
            // promoted part.
            decimal moneyTotal = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel);
            decimal noEnjoyMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion);
            if (noEnjoyMoney != 0) {
                decimal noEnjoyDiscountMoney = NumberUtil.getMoneyAfterRound(discountMoney * noEnjoyMoney / moneyTotal);
                discountMoney -= noEnjoyDiscountMoney;
                addDiscount(discountCompositeGroup, basketItem, noEnjoyDiscountMoney, DiscountMode.No_Enjoy_Promotion);
            }
            // When the remainder is zero, no promoted composite is added.
            if (discountMoney != 0) {
                addDiscount(discountCompositeGroup, basketItem, discountMoney, DiscountMode.Enjoy_Promotion);
            }
        }

        /// <summary>
        /// Records one composite for the given mode and keeps that mode's money and price totals as
        /// the credential base the adjustment was computed from.
        /// </summary>
        private void addDiscount(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem, decimal itemDiscountMoney, DiscountMode discountMode) {
            decimal moneyTotal = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, discountMode);
            decimal priceTotal = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, discountMode);

            decimal discountQuantity = basketItem.Quantity;
            decimal discountedMoney = moneyTotal - itemDiscountMoney;
            // Discount is the rate remaining after the adjustment in percent, as the other rules
            // store it, e.g. 100 with -5 gives 105.
            decimal discountRate = NumberUtil.getRateAfterRound(discountedMoney / moneyTotal * 100);
            // The per-unit adjustment is spread over the item's whole quantity and rounded as a
            // price.
            decimal discountPrice = NumberUtil.getPriceAfterRound(itemDiscountMoney / discountQuantity);

            DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
            discountComposite.DiscountType = DiscountType.ENTIRE_DISCOUNT;
            discountComposite.CalculateType = CalculateType.Money;
            discountComposite.DiscountMode = discountMode;
            discountComposite.Quantity = discountQuantity;
            discountComposite.Discount = discountRate;
            discountComposite.DiscountPrice = discountPrice;
            discountComposite.DiscountMoney = itemDiscountMoney;
            discountComposite.CredentialPrice = priceTotal;
            discountComposite.CredentialMoney = moneyTotal;
            basketItem.addDiscountComposite(discountComposite);
        }
    }
}
