/*
 * Exchanges customer points plus a required cash amount for basket items under point exchange
 * activities. calculate returns false early unless point use and this rule are enabled in the
 * context, the customer has a positive balance, some items pass the rule filter and the data
 * provider returns activities for the user. Each activity that is in date, open to the customer's
 * category and matched to a selected expected rule item is applied once per present bind item,
 * with one group per bind item. A running point balance is shared across all activities and bind
 * items.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.point
{
    public class PointExchangeProductAndMoneyRule : SingleDiscountRule, DiscountRule
    {

        public void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY;
        }

        /// <summary>
        /// Creates a new group with a new model on each call, so each matching bind item in
        /// calculate gets its own group and rule uid.
        /// </summary>
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            // 初始化模型
            DiscountModel discountModel = new DiscountModel(this.getDiscountModelType());

            // 初始化最终结果
            return new DiscountCompositeGroup(
                discountModel);
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems)
        {
            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
            // The group here only carries the model type for the filter and is not recorded.
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
        }

        public bool calculate(DiscountContext context, DiscountResult result)
        {

            if (!context.ApplyCustomerPoint)
            {
                return false;
            }

            if (!context.ApplyPointExchangeProductAndMoneyRule)
            {
                return false;
            }

            // A missing or non-positive point balance ends the rule before any filtering or data
            // lookup.
            if (context.Customer.Point==null || context.Customer.Point.Value.CompareTo(decimal.Zero) <= 0)
            {
                return false;
            }

            List<BasketItem> filterBasketItemsList = filterBasketItems(context,
                    result.HandlerContext, result.DiscountBasketItems);
            if (filterBasketItemsList.Count == 0)
            {
                return false;
            }
            IList<CustomerPointExchangeProductAndMoney> exchangeActivities = DataProviderManager.DataProvider
                    .getCustomerPointExchangeProductAndMoney(context.UserId);
            if (exchangeActivities == null || exchangeActivities.Count == 0)
            {
                return false;
            }

            bool isCalculated = false;
            // remainingPoint starts at the customer's balance and is lowered by every exchange
            // across all activities and bind items below.
            decimal remainingPoint = context.Customer.Point.Value;

            foreach (CustomerPointExchangeProductAndMoney item in exchangeActivities)
            {
                // An activity applies only when DiscountDate lies within BeginDateTime and
                // EndDateTime, both ends inclusive. Both dates must be set, since Value is read.
                if (item.BeginDateTime.Value.CompareTo(context.DiscountDate) > 0)
                {
                    continue;
                }

                if (item.EndDateTime.Value.CompareTo(context.DiscountDate) < 0)
                {
                    continue;
                }

                // 指定客户类别，则该客户类别的客户只有才能使用
                if (item.CustomerCategoryUids != null && item.CustomerCategoryUids.Count > 0 &&
                    !item.CustomerCategoryUids.Contains(context.Customer.CustomerCategoryUid))
                {
                    continue;
                }

                // The activity applies only when the expected rule holds an item for this model
                // type and rule uid, and that item is selected.
                ExpectedMatchingRuleItem expectedMatchingRuleItem = context.ExpectedRule
                        .matchRuleItem(this.getDiscountModelType(), item.PointExchangeRuleUid);

                if (expectedMatchingRuleItem == null)
                {
                    continue;
                }

                if (!expectedMatchingRuleItem.Selected)
                {
                    continue;
                }


                foreach (ExpectedMatchingBindItem bindItem in expectedMatchingRuleItem.BindItems)
                {

                    // A bind item is used only when its basket items are found among the filtered
                    // items.
                    if (!bindItem.containBasketItems(filterBasketItemsList))
                        continue;

                    isCalculated = true;

                    // In probe mode the first usable bind item answers true before anything is
                    // recorded.
                    if (!result.HandlerContext.DoCal)
                    {
                        return isCalculated;
                    }

                    // Each usable bind item gets its own group, carrying the activity's rule uid,
                    // a use count of 1 and the expected rule item matched once.
                    DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);

                    discountCompositeGroup.DiscountModel.PromotionRuleConfiguration.CustomerPointExchangeRule.Uid = item.PointExchangeRuleUid;
                     discountCompositeGroup.addUseCount(1);

                    // 设置匹配上的数量为1
                    discountCompositeGroup
                            .addExpectedRuleItem(new ExpectedMatchedRuleItem(expectedMatchingRuleItem, 1));

                    foreach (ExpectedMatchingBasketItem basketItemToExchange
                        in  bindItem.BasketItems.Values)
                    {
                        // Compares the required points for the whole exchanged quantity with the
                        // remaining balance, which is lowered after each exchange.
                        decimal requiredPoint = item.RequirePoint.Value * basketItemToExchange.Quantity;
                        // Once an entry needs more points than remain, the rest of this bind item
                        // is skipped, but its group is still added with what was already
                        // exchanged. Example: with a balance of 100, RequirePoint 30 and two
                        // entries of quantity 2, the first needs 60 and leaves 40, and the second
                        // needs 60 and stops the loop.
                        if (requiredPoint.CompareTo(remainingPoint) > 0)
                        {
                            break;
                        }

                        this.doBasketItemDiscounts(basketItemToExchange, item, result,
                            filterBasketItemsList, discountCompositeGroup);
                        remainingPoint = remainingPoint - requiredPoint;
                    }

                    result.addDiscountCompositeGroup(discountCompositeGroup);
                }
            }

            return isCalculated;
        }
        
        /// <summary>
        /// 改价
        /// </summary>
        private void doBasketItemDiscounts(ExpectedMatchingBasketItem basketItemToExchange, 
                CustomerPointExchangeProductAndMoney item,
                 DiscountResult discountResult, 
                 IList<BasketItem> availableBasketItems,
                 DiscountCompositeGroup discountCompositeGroup)
        {

            // This is the quantity still to be covered, taken from the bind item's entry and
            // lowered as matching basket items are used.
            decimal needExchangeQuantity = basketItemToExchange.Quantity;

            // Walking backwards keeps the indexes still to be visited valid when Remove takes out
            // an item at or after position i.
            for (int i = availableBasketItems.Count - 1; i >= 0; i--)
            {
                BasketItem e = availableBasketItems[i];
                if (!basketItemToExchange.isMatch(e, EnjoyPromotionType.Both))
                {
                    continue;
                }
                BasketItem needUsedBasketItem = buildBasketItemDiscountComposite(e, needExchangeQuantity, item,
                       discountResult, discountCompositeGroup);

                // Remove acts on calculate's filtered list itself, so whatever it removes is no
                // longer offered to later bind items or activities.
                availableBasketItems.Remove(needUsedBasketItem);

                // The quantity of the part actually used is subtracted. Example: to cover 3 with
                // matching items of 2 and 2 from the end, the first gives 2 and leaves 1, and the
                // second gives 1 and ends the loop.
                needExchangeQuantity = needExchangeQuantity - needUsedBasketItem.Quantity;

                if (needExchangeQuantity.CompareTo(0) <= 0)
                {
                    break;
                }
            }

        }


        /// <summary>
        ///改价
        /// </summary>
        private BasketItem buildBasketItemDiscountComposite(BasketItem basketItem, 
            decimal maxQuantity, 
            CustomerPointExchangeProductAndMoney item, 
            DiscountResult discountResult, 
            DiscountCompositeGroup discountCompositeGroup)
        {

            // The quantity is capped at what this item holds, so a request of 3 against an item of
            // 2 uses 2.
            if (maxQuantity.CompareTo(basketItem.Quantity)>0)
            {
                maxQuantity = basketItem.Quantity;
            }

            // Both composites go on the item that splitBasketItem returns for maxQuantity units,
            // not on basketItem itself.
            BasketItem needUsedBasketItem = BasketItemUtil.splitBasketItem(discountResult, basketItem, maxQuantity,false);

            decimal needUsedBasketItemPrice = needUsedBasketItem.getTotalPrice(discountCompositeGroup.DiscountModel,
                DiscountMode.Enjoy_Promotion, null);

            // Line value of the exchanged units and the cash still due. Example: unit price 20,
            // two units and RequireMoney 5 give 40 and 10.
            decimal needUsedBasketItemMoney = NumberUtil.getMoneyAfterRound(needUsedBasketItemPrice * maxQuantity);

            decimal needMoney = NumberUtil.getMoneyAfterRound(item.RequireMoney * maxQuantity);

            DiscountComposite discountCompositeExchangeMoney = new DiscountComposite(
                    discountCompositeGroup, needUsedBasketItem);
            discountCompositeExchangeMoney.DiscountMode = DiscountMode.Enjoy_Promotion;
            discountCompositeExchangeMoney.CalculateType = CalculateType.Money;
            discountCompositeExchangeMoney.DiscountType = DiscountType.CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT;
            discountCompositeExchangeMoney.Quantity = maxQuantity;
            // Discount is the share of the value still paid in cash: 10 / 40 × 100 = 25 in the
            // example. A zero line value counts as 100.
            discountCompositeExchangeMoney.Discount = needUsedBasketItemMoney.CompareTo(decimal.Zero) == 0
                            ? 100
                            : NumberUtil.getRateAfterRound(needMoney / needUsedBasketItemMoney * 100);
            // The reductions are what the points cover: 30 for the line and 15 per unit in the
            // example. A null RequireMoney counts as zero in the per-unit figure.
            discountCompositeExchangeMoney.DiscountMoney = needUsedBasketItemMoney - needMoney;
            discountCompositeExchangeMoney.DiscountPrice = needUsedBasketItemPrice - item.RequireMoney.GetValueOrDefault();
            discountCompositeExchangeMoney.CredentialPrice = needUsedBasketItemPrice;
            discountCompositeExchangeMoney.CredentialMoney = needUsedBasketItemMoney;
            // The money reduction is also recorded as the part paid by customer points.
            discountCompositeExchangeMoney.MoneyFromCustomerPoint = discountCompositeExchangeMoney.DiscountMoney;

            needUsedBasketItem.addDiscountComposite(discountCompositeExchangeMoney);

            // The second composite reduces nothing and only records the points spent, RequirePoint
            // × maxQuantity rounded. That is 60 for RequirePoint 30 in the example.
            DiscountComposite discountCompositeExchangeProduct = new DiscountComposite(
                    discountCompositeGroup, needUsedBasketItem);
            discountCompositeExchangeProduct.DiscountMode = DiscountMode.Enjoy_Promotion;
            discountCompositeExchangeProduct.CalculateType = CalculateType.Money;
            discountCompositeExchangeProduct.DiscountType = DiscountType.CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT;
            discountCompositeExchangeProduct.Quantity = maxQuantity;
            discountCompositeExchangeProduct.Discount = 100;
            discountCompositeExchangeProduct.DiscountPrice = decimal.Zero;
            discountCompositeExchangeProduct.DiscountMoney = decimal.Zero;
            discountCompositeExchangeProduct.CredentialPrice = needUsedBasketItemPrice;
            discountCompositeExchangeProduct.CredentialMoney = needUsedBasketItemMoney;
            discountCompositeExchangeProduct.CustomerPoint = NumberUtil.getPointAfterRound(item.RequirePoint * maxQuantity);

            needUsedBasketItem.addDiscountComposite(discountCompositeExchangeProduct);
            // The part is returned so the caller can remove it from the available list and
            // subtract its Quantity.
            return needUsedBasketItem;
        }
    }

}
