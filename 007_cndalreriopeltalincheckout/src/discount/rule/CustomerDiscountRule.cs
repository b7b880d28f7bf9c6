/*
 * Applies a customer-specific discount to checkout basket items. Calculate first checks whether
 * the customer and the result allow the discount. It then narrows the basket through the handler
 * context's rule filter and walks the survivors. Each item that passes enableCustomerDiscount gets
 * a DiscountComposite, all under one fresh DiscountCompositeGroup. Items with a customer price get
 * a Price-type composite, and the rest get a Discount-type composite built from the customer
 * discount rate. The group is added to the result once any filtered items exist, even if none of
 * them was discounted.
 */
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.discount.handler;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    public class CustomerDiscountRule : SingleDiscountRule, DiscountRule
    {
        public void init()
        {
            // Adds this instance to the shared DiscountRegistrator singleton.
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.CUSTOMER_DISCOUNT;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            // Every call builds a new model and group, so the group made while filtering is a
            // different object from the one calculate fills and adds to the result.
            var discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
        {
            var discountCompositeGroup = initDiscountCompositeGroup(context);
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }

        /// <summary>
        /// 计算客户折扣优惠
        /// </summary>
        public bool calculate(DiscountContext context, DiscountResult result)
        {
            // A customer rejected here leaves the result untouched, with no group added and no use
            // counted.
            if (!isOpenCustomerDiscount(context, result))
            {
                return false;
            }

            var basketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);

            // An empty filtered list also returns false before any group is created or recorded.
            if(basketItems.Count <= 0)
            {
                return false;
            }

            var discountCompositeGroup = initDiscountCompositeGroup(context);
            var handlerContext = result.HandlerContext;
            // The use count rises by exactly one per calculation, however many items end up
            // discounted.
            discountCompositeGroup.addUseCount(1);

            var isDicount = false;

            // Items are visited from last to first, so composites are attached in reverse basket
            // order.
            for (var i = basketItems.Count - 1; i >= 0; i--)
            {
                var basketItem = basketItems[i];

                //不可以享受客户折扣的商品
                if (!enableCustomerDiscount(context, handlerContext, basketItem))
                {
                    continue;
                }

                isDicount = true;

                // With DoCal off, the loop stops at the first qualifying item and attaches no
                // composites. The return value then only reports that some item is eligible.
                if (!handlerContext.DoCal)
                {
                    break;
                }

                doDiscount(result, basketItem, discountCompositeGroup);
            }

            // The group is recorded even when isDicount stays false.
            result.addDiscountCompositeGroup(discountCompositeGroup);

            return isDicount;
        }

        public void doDiscount(DiscountResult result, BasketItem basketItem, DiscountCompositeGroup discountCompositeGroup)
        {
            var discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
            discountComposite.DiscountType = DiscountType.CUSTOMER_DISCOUNT;
            discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
            // The composite always covers the item's whole quantity.
            discountComposite.Quantity = basketItem.Quantity;

            if (basketItem.isOpenCustomerPrice())
            {
                discountComposite.CalculateType = CalculateType.Price;
                discountComposite.SubjectType = SubjectType.Goods;
                var basketItemPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, null, SubjectType.Goods);
                var basketItemMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, null, SubjectType.Goods);

                // Example: total price 10, customer price 8, quantity 3, total money 30 gives
                // DiscountPrice 2, Discount 80 and DiscountMoney 30 - 24 = 6.
                discountComposite.DiscountPrice = basketItemPrice - basketItem.CustomerPrice.GetValueOrDefault();
                discountComposite.Discount =NumberUtil.getRateAfterRound(basketItem.CustomerPrice / basketItemPrice * 100);
                discountComposite.DiscountMoney = basketItemMoney - NumberUtil.getMoneyAfterRound(basketItem.CustomerPrice * discountComposite.Quantity);
                discountComposite.CredentialPrice = basketItemPrice;
                discountComposite.CredentialMoney = basketItemMoney;
            }
            else
            {
                discountComposite.CalculateType = CalculateType.Discount;
                var originalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                var originalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                // CustomerDiscount is a percentage. Example: original price 10, rate 85, quantity
                // 3, original money 30 gives a customer price of 8.5 and money of 25.5.
                // DiscountPrice is then 1.5 and DiscountMoney 4.5.
                var customerOriginalPrice = NumberUtil.getPriceAfterRound(originalPrice * basketItem.CustomerDiscount / 100);
                var customerOriginalMoney = NumberUtil.getMoneyAfterRound(customerOriginalPrice * discountComposite.Quantity);

                discountComposite.Discount = basketItem.CustomerDiscount.GetValueOrDefault();
                discountComposite.DiscountPrice = originalPrice - customerOriginalPrice;
                discountComposite.DiscountMoney = originalMoney - customerOriginalMoney;
                discountComposite.CredentialPrice = originalPrice;
                discountComposite.CredentialMoney = originalMoney;
            }

            basketItem.addDiscountComposite(discountComposite);
        }

        /// <summary>
        /// basketItem是否可以享受customerDiscount
        /// </summary>
        public bool enableCustomerDiscount(DiscountContext context, DiscountHandlerContext handlerContext, BasketItem basketItem)
        {
            // An item needs either a customer discount or a customer price to qualify. When both
            // are set, the customer-price checks below take precedence.
            if (!basketItem.isOpenCustomerDiscount() && !basketItem.isOpenCustomerPrice())
            {
                return false;
            }

            var discountModel = new DiscountModel(getDiscountModelType());

            //整批商品的原始商品总额大于0
            var expectedOriginalAmount = basketItem.getTotalOriginalPrice(discountModel, null, SubjectType.Goods);
            // A zero or negative original total excludes the item.
            if (expectedOriginalAmount.CompareTo(0.00M) <= 0)
            {
                return false;
            }

            //批发算出来的金额比客户价格低，则不享受折扣优惠
            if (context.SalesMode == SalesMode.wholesale && basketItem.isOpenCustomerPrice() && expectedOriginalAmount < basketItem.CustomerPrice)
            {
                return false;
            }

            if (basketItem.isOpenCustomerPrice())
            {
                //指定商品价格参与客户通用折扣、指定商品价格参与客户折扣
                var expectedOriginalMoney = basketItem.getTotalMoney(discountModel, null, SubjectType.Goods);
                if (expectedOriginalMoney.CompareTo(0.00M) <= 0)
                {
                    return false;
                }

                //指定价格 大于等于 当前理论价格，则不享受折扣优惠
                if (expectedOriginalMoney <= NumberUtil.getMoneyAfterRound(basketItem.CustomerPrice * basketItem.Quantity) && isExeLowerCustomerPrice(basketItem) == false)
                {
                    return false;
                }
            }
            else
            {
                //参与客户折扣
                var expectedOriginalMoney = basketItem.getTotalMoney(discountModel, DiscountMode.Enjoy_Promotion);
                // Discount-rate items are measured with the Enjoy_Promotion mode, matching the
                // original price and money doDiscount later uses.
                if (expectedOriginalMoney.CompareTo(0.00M) <= 0)
                {
                    return false;
                }

            }

            return true;
        }

        private bool isExeLowerCustomerPrice(BasketItem basketItem)
        {
            // With no existing composites, the loop never runs and the method returns true.
            foreach (var discountComposite in basketItem.DiscountComposites)
            {
                if (discountComposite.DiscountCompositeGroup.ExeLowerCustomerPrice == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 是否开启客户折扣优惠，判断是否开启通用客户折扣优惠、是否享受通用客户折扣优惠的优惠
        /// </summary>
        public bool isOpenCustomerDiscount(DiscountContext context, DiscountResult result)
        {
            //不是会员
            if (context.Customer.Uid <= 0 || !context.Customer.EnableDiscount)
            {
                return false;
            }
            // Users with a non-positive Uid or with discounts disabled were already rejected. A
            // missing rule item counts as enabled, and only an explicitly unselected item blocks
            // the discount.
            var matchingRuleItem = context.ExpectedRule.matchRuleItem(getDiscountModelType(), 0);
            //未开启客户折扣优惠
            if (matchingRuleItem != null && !matchingRuleItem.Selected)
            {
                return false;
            }

            //不可以享受折扣
            if (result.EnjoyCustomer == false)
            {
                // The result itself can also forbid the customer discount, independently of the
                // rule settings.
                return false;
            }
            return true;
        }
    }
}
