/*
 * Applies shopping-card balances to basket items as a discount rule that registers itself with
 * DiscountRegistrator on init. The calculate method first checks that cards are requested and the
 * per-user switch is on. It then tries each card with a positive balance. For each card it filters
 * the eligible items, and when DoCal is set it splits off the quantities the remaining balance can
 * cover and attaches a composite to each split item. When DoCal is false, it only reports whether
 * some card could apply, without changing the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount;

namespace PosCheckout.cn.dalrerio.peltalin.checkout.discount.rule
{
    public class ShoppingCardDiscountRule : SingleDiscountRule, DiscountRule
    {
        public void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }
        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.SHOPPING_CARD;
        }
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, ShoppingCardRule shoppingCardRule)
        {
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
            discountCompositeGroup.DiscountModel.PromotionRuleConfiguration.ShoppingCardRule = shoppingCardRule;
            return discountCompositeGroup;
        }
        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
        {
            // Uses an empty ShoppingCardRule, so filtering here depends on the model type and not
            // on any particular card's restrictions.
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, new ShoppingCardRule());
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }
        public bool calculate(DiscountContext context, DiscountResult result)
        {
            if (!isOpenShoppingCardDiscount(context, result))
            {
                return false;
            }
            Boolean effected = false;
            foreach (ShoppingCard shoppingCard in result.DiscountContext.DiscountCredential.ShoppingCards)
            {
                // A null balance becomes zero through GetValueOrDefault, so such cards are skipped
                // like empty ones.
                if (shoppingCard.Balance.GetValueOrDefault().CompareTo(decimal.Zero) <= 0)
                {
                    continue;
                }
                if (tryHandleShoppingCard(context, result, shoppingCard))
                {
                    effected = true;
                    // In a check-only pass, the first applicable card is enough to answer true, so
                    // the remaining cards are not tried.
                    if (!result.HandlerContext.DoCal)
                    {
                        return true;
                    }
                }
            }
            return effected;
        }
        public Boolean isOpenShoppingCardDiscount(DiscountContext context, DiscountResult result)
        {
            if (!context.DiscountCredential.ApplyShoppingCard || context.DiscountCredential.ShoppingCards.Count <= 0)
            {
                return false;
            }

            // Even with cards present, the rule stays off unless this switch returns true for the
            // context's user id.
            if (!DiscountSwitch.shoppingCardUnsuperPromotion(context.UserId))
            {
                return false;
            }
            return true;
        }
        private Boolean tryHandleShoppingCard(
            DiscountContext context,
            DiscountResult result,
            ShoppingCard shoppingCard)
        {
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, shoppingCard.ShoppingCardRule);
            List<BasketItem> basketItems = result.HandlerContext.RuleFilter.basketItemsEnjoyDiscountModel(result.DiscountBasketItems, discountCompositeGroup);
            // Narrows the model-filtered items further by the card itself, so a card may cover
            // fewer items than the rule allows.
            basketItems = BasketItemUtil.filterByShoppingCard(basketItems, shoppingCard);
            if (basketItems.Count <= 0)
            {
                return false;
            }
            // The usable amount is the balance minus what the result already holds as unpaid use
            // of this card, e.g. 50 - 20 = 30. A null on either side makes the lifted subtraction
            // null, which becomes 0, and the card is skipped.
            decimal money = (shoppingCard.Balance - result.getShoppingCardUnpayUseMoney(shoppingCard)) ?? 0;
            if (money.CompareTo(decimal.Zero) <= 0)
            {
                return false;
            }
            if (!result.HandlerContext.DoCal)
            {
                return true;
            }
            // The card is counted once per handling, before any item is consumed.
            discountCompositeGroup.addUseCount(1);
            result.HandlerContext.SortCalculator.sort(basketItems, BasketItemSortType.DESC);
            // Walks the DESC-sorted list from its last index, so items are taken in the reverse of
            // the sort order.
            for (int i = basketItems.Count - 1; i >= 0; i--)
            {
                BasketItem basketItem = basketItems[i];
                decimal totalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                if (totalMoney.CompareTo(decimal.Zero) == 0)
                {
                    continue;
                }
                decimal consumptionQuantity = basketItem.Quantity;
                if (money.CompareTo(totalMoney) < 0)
                {
                    decimal totalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);

                    // When the balance cannot cover the whole line, quantity is balance over unit
                    // price, rounded up at the quantity's decimal digits. For example, 30 over 20
                    // gives 1.5, which rounds to 2 with zero digits.
                    consumptionQuantity = NumberUtil.ceiling(money / totalPrice, NumberUtil.getDecimalDigit(basketItem.Quantity));
                }

                if (consumptionQuantity.CompareTo(decimal.Zero) <= 0)
                {
                    continue;
                }
                // The composite goes on the split-off item carrying consumptionQuantity, not on
                // the original item.
                BasketItem newBasketItem = BasketItemUtil.splitBasketItem(result, basketItem, consumptionQuantity);

                addDiscountComposite(discountCompositeGroup, newBasketItem);
                totalMoney = newBasketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                // Subtracts the split item's own total, which can exceed the remaining money after
                // rounding up; a zero or negative remainder then ends the loop.
                money -= totalMoney;
                if (money.CompareTo(decimal.Zero) <= 0)
                {
                    break;
                }
            }

            // The group is added once items were filtered and money was positive, even if no item
            // ended up with a composite.
            result.addDiscountCompositeGroup(discountCompositeGroup);

            return true;
        }
        private void addDiscountComposite(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem)
        {
            // Price and money are read from the item before the composite is attached, and stored
            // as credential values, while DiscountPrice and DiscountMoney stay zero.
            decimal credentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
            decimal credentialMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
            DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
            discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
            discountComposite.CalculateType = CalculateType.Discount;
            discountComposite.DiscountType = DiscountType.NONE;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = 100;
            discountComposite.DiscountPrice = 0;
            discountComposite.DiscountMoney = 0;

            discountComposite.CredentialPrice = credentialPrice;
            discountComposite.CredentialMoney = credentialMoney;

            basketItem.addDiscountComposite(discountComposite);
        }
    }
}
