/*
 * Applies a basket item's manual adjustment as ITEM_MANUAL_DISCOUNT composites under a
 * MANUAL_DISCOUNT group. calculate first passes the result's discount items through the handler
 * context's rule filter. tryAddManualDiscount then picks one adjustment per item, preferring
 * manual amount, then manual price, then manual discount, and sends timing items to the Timing
 * variants. Each add method reads the item's totals for the group's model and derives the adjusted
 * unit price and line money. It records the reductions in DiscountPrice and DiscountMoney, and
 * keeps the original unit price in CredentialPrice and the adjusted money in CredentialMoney. When
 * the handler context's DoCal is false, the first adjustable item ends calculate with true before
 * any composite or group is recorded.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    /**
 * 手动调价规则</br>
 * 1，手动折扣，折扣类的手动调价只对整张单进行调整，不参与商品促销</br>
 * 2，手动价格，商品改价后 价格恒定不变，优先级低于商品促销</br>
 * 3，手动金额，【单个】商品改价后 总金额恒定不变 ，优先级低于商品促销
 */
    public class ManualDiscountRule : SingleDiscountRule, DiscountRule
    {

        public void init()
        {
            // Adds this instance to DiscountRegistrator.Instance through addRule.
            DiscountRegistrator.Instance.addRule(this);
        }

        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.MANUAL_DISCOUNT;
        }

        /// <summary>
        /// Builds a new group around a new MANUAL_DISCOUNT model on every call without reading
        /// context, so filterBasketItems and calculate each work with their own group instance.
        /// </summary>
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            // 初始化模型
            DiscountModel discountModel = new DiscountModel(this.getDiscountModelType());

            // 初始化最终结果
            return new DiscountCompositeGroup(
                discountModel);
        }

        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext,
                                                  List<BasketItem> basketItems)
        {
            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);
            // The group built here only carries the model type for the filter; calculate builds a
            // second one for recording the composites.
            return handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(
                basketItems, discountCompositeGroup);
        }

        public virtual bool calculate(DiscountContext context, DiscountResult result)
        {
            List<BasketItem> filterBasketItemsList = this.filterBasketItems(context, result.HandlerContext,
                result.DiscountBasketItems);

            // With no eligible items the rule reports false and no group is recorded.
            if (filterBasketItemsList.Count == 0)
            {
                return false;
            }

            DiscountCompositeGroup discountCompositeGroup = this.initDiscountCompositeGroup(context);

            // The group is counted as used once for the whole basket, however many items are
            // adjusted.
            discountCompositeGroup.addUseCount(1);

            bool isCalculated = false;

            // Items are visited from last to first.
            for (int i = filterBasketItemsList.Count - 1; i >= 0; i--)
            {
                BasketItem basketItem = filterBasketItemsList[i];
                if (this.tryAddManualDiscount(result, basketItem, discountCompositeGroup))
                {
                    isCalculated = true;

                    // In probe mode the first adjustable item is enough to answer, so the method
                    // returns before the group is added.
                    if (!result.HandlerContext.DoCal)
                    {
                        return isCalculated;
                    }

                }

            }
            // Reached when DoCal is true or no item was adjustable; the group is added even when
            // isCalculated stays false.
            result.addDiscountCompositeGroup(discountCompositeGroup);

            return isCalculated;
        }

        /**
         * 尝试进行调价
         */

        private bool tryAddManualDiscount(DiscountResult result, BasketItem basketItem, DiscountCompositeGroup dcg)
        {
            // An item with none of the three manual flags is the only case that returns false.
            if (!basketItem.isOpenManualDiscount() && !basketItem.isOpenManualPrice() && !basketItem.isOpenManualAmount()
                )
            {
                return false;
            }

            // In probe mode the item is reported as adjustable without computing or recording
            // anything.
            if (!result.HandlerContext.DoCal)
            {
                return true;
            }

            // Only one adjustment is applied per item: amount wins over price, and price wins over
            // discount, even when several flags are set.
            if (basketItem is TimingBasketItem)
            {
                TimingBasketItem timingBasketItem = basketItem as TimingBasketItem;

                //金额，赆为减少部分的总纯利金价格
                if (basketItem.isOpenManualAmount())
                {
                    this.addTimingBasketManualAmount(result, timingBasketItem, dcg);
                }
                else if (basketItem.isOpenManualPrice())
                {
                    this.addTimingBasketManualPrice(result, timingBasketItem, dcg);
                }
                else if (basketItem.isOpenManualDiscount())
                {
                    this.addTimingBasketManualDiscount(result, timingBasketItem, dcg);
                }
            }
            else
            {
                //金额，赆为减少部分的总纯利金价格
                if (basketItem.isOpenManualAmount())
                {
                    this.addManualAmount(result, basketItem, dcg);
                }
                else if (basketItem.isOpenManualPrice())
                {
                    this.addManualPrice(result, basketItem, dcg);
                }
                else if (basketItem.isOpenManualDiscount())
                {
                    this.addManualDiscount(result, basketItem, dcg);
                }

            }

            return true;
        }

        /// <summary>
        /// 是否折扣
        /// </summary>
        private void addTimingBasketManualDiscount(DiscountResult result, TimingBasketItem basketItem,
            DiscountCompositeGroup dcg)
        {            
            //后面计算折扣时会用到，获取所有未进行折扣计算的价格
            decimal totalPrice = basketItem.getTotalPrice(dcg.DiscountModel,
                DiscountMode.Enjoy_Promotion, null);

            //计算的是最后的折上折金额
            decimal totalMoney = basketItem.getTotalMoney(dcg.DiscountModel,
                DiscountMode.Enjoy_Promotion, null);

            //赠送均不参与折扣（但是可能折上折）
            decimal discountPrice = NumberUtil
                .getPriceAfterRound(totalPrice * basketItem.ManualDiscount / 100);

            // ManualDiscount is the percentage kept. With totalPrice 50, totalMoney 100 and
            // ManualDiscount 80, discountPrice is 40 and discountMoney is 80. Unlike
            // addManualDiscount, the money is scaled from totalMoney directly, not rebuilt from
            // the rounded unit price times Quantity.
            decimal discountMoney = NumberUtil
                .getMoneyAfterRound(totalMoney * basketItem.ManualDiscount / 100);

            decimal discount = (decimal)basketItem.ManualDiscount;


            DiscountComposite discountComposite = new DiscountComposite(dcg,
                basketItem);
            discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
            discountComposite.CalculateType = CalculateType.Discount;
            discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = discount;
            // The Discount fields hold the reductions, 10 and 20 in the example, while
            // CredentialPrice keeps 50 and CredentialMoney keeps the adjusted 80.
            discountComposite.DiscountPrice = totalPrice - discountPrice;
            discountComposite.DiscountMoney = totalMoney - discountMoney;
            discountComposite.CredentialMoney = discountMoney;
            discountComposite.CredentialPrice = totalPrice;

            basketItem.addDiscountComposite(discountComposite);


        }
        /// <summary>
        /// 计时增加
        /// </summary>
        private void addTimingBasketManualAmount(DiscountResult result, TimingBasketItem basketItem,
                DiscountCompositeGroup dcg)
        {
            //后面计算折扣时会用到，获取所有未进行折扣计算的价格
            decimal totalPrice = basketItem.getTotalPrice(dcg.DiscountModel);

            //计算的是最后的折上折金额
            decimal totalMoney = basketItem.getTotalMoney(dcg.DiscountModel);

            //商品数量会可能零头，如果子项数量的改价方式这用这种折扣算法（每个数量的单价都是一样的）
            decimal discountMoney = (decimal)basketItem.ManualAmount;

            // ManualAmount is the fixed line total, and the unit price is derived from it. For
            // example, an amount of 90 over Quantity 3 gives 30. CredentialMoney keeps the exact
            // amount even when the divided unit price is rounded.
            decimal discountPrice = NumberUtil.getPriceAfterRound(discountMoney / basketItem.Quantity);


            // Rate of the new unit price to the item's unit price: with totalPrice 40 the example
            // gives 75. A zero total gives a rate of zero instead of dividing by zero.
            decimal discount = totalPrice == decimal.Zero ? decimal.Zero : NumberUtil.getRateAfterRound(discountPrice / totalPrice * 100);

            DiscountComposite discountComposite = new DiscountComposite(dcg, basketItem);
            discountComposite.CalculateType = CalculateType.Money;
            discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = discount;
            // In the example the reductions are 40 - 30 = 10 per unit and, with totalMoney 120,
            // 120 - 90 = 30 for the line.
            discountComposite.DiscountPrice = totalPrice - discountPrice;
            discountComposite.DiscountMoney = totalMoney - discountMoney;
            discountComposite.CredentialMoney = discountMoney;
            discountComposite.CredentialPrice = totalPrice;

            basketItem.addDiscountComposite(discountComposite);
        }
        /// <summary>
        /// ManualPrice is taken as the new overtime unit price. The item is priced in two parts,
        /// overtime and initial, and each part is recorded as its own composite tagged with its
        /// SubjectType. A part is skipped when its count or its total price is zero.
        /// </summary>
        private void addTimingBasketManualPrice(DiscountResult result, TimingBasketItem basketItem,
            DiscountCompositeGroup dcg)
        {
            //先超时
            decimal overtimenum = basketItem.getOvertimeNum();

            decimal totalPrice1 = basketItem.getTotalPrice(dcg.DiscountModel,
                null, SubjectType.TimingOver);

            if (overtimenum != decimal.Zero && totalPrice1 != decimal.Zero)
            {
                decimal totalMoney1 = basketItem.getTotalMoney(dcg.DiscountModel,
                null, SubjectType.TimingOver);

                // ManualPrice must have a value here, because Value throws otherwise.
                decimal manualPrice = basketItem.ManualPrice.Value;

                // The overtime money is the manual unit price times the overtime count; for
                // example, 6 × 2 gives 12.
                decimal discountMoney1 = NumberUtil.getMoneyAfterRound(
                    manualPrice * overtimenum);

                decimal discount1 = totalPrice1 == decimal.Zero
                        ? decimal.Zero
                        : NumberUtil.getRateAfterRound((manualPrice / totalPrice1 * 100));


                DiscountComposite discountComposite1 = new DiscountComposite(dcg, basketItem);
                discountComposite1.CalculateType = CalculateType.Money;
                discountComposite1.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
                discountComposite1.SubjectType = SubjectType.TimingOver;
                discountComposite1.Quantity = basketItem.Quantity;
                discountComposite1.Discount = discount1;
                // manualPrice is used unrounded as the new overtime unit price, so the reduction
                // is the old overtime unit price minus it.
                discountComposite1.DiscountPrice = totalPrice1 - manualPrice;
                discountComposite1.DiscountMoney = totalMoney1 - discountMoney1;
                discountComposite1.CredentialMoney = discountMoney1;
                discountComposite1.CredentialPrice = totalPrice1;

                basketItem.addDiscountComposite(discountComposite1);
            }
            //后初始
            decimal initNum = basketItem.getInitNum();

            decimal totalPrice2 = basketItem.getTotalPrice(dcg.DiscountModel,
                null, SubjectType.TimingInit);
            if (initNum != decimal.Zero && totalPrice2 != decimal.Zero)
            {
                decimal totalMoney2 = basketItem.getTotalMoney(dcg.DiscountModel,
                null, SubjectType.TimingInit);
                // The initial unit price is scaled by the same ratio the manual price applies to
                // the overtime price. For example, ManualPrice 6, OvertimePrice 10 and InitPrice
                // 20 give 12.
                decimal price = NumberUtil
                        .getPriceAfterRound(basketItem.ManualPrice / basketItem.OvertimePrice * basketItem.InitPrice);

                // The money for the initial part is that scaled unit price times the initial
                // count, e.g. 12 × 1 = 12.
                decimal money = NumberUtil.getMoneyAfterRound(price * initNum);

                decimal discount = totalPrice2 == decimal.Zero
                        ? decimal.Zero
                        : NumberUtil.getRateAfterRound(price / totalPrice2 * 100);

                DiscountComposite discountComposite = new DiscountComposite(dcg, basketItem);
                discountComposite.CalculateType = CalculateType.Money;
                discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
                discountComposite.SubjectType = SubjectType.TimingInit;
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.Discount = discount;
                discountComposite.DiscountPrice = totalPrice2 - price;
                discountComposite.DiscountMoney = totalMoney2 - money;
                discountComposite.CredentialMoney = money;
                discountComposite.CredentialPrice = totalPrice2;

                basketItem.addDiscountComposite(discountComposite);
            }
        }

        /**
         * 金额
         */

        private void addManualAmount(DiscountResult result, BasketItem basketItem,
                DiscountCompositeGroup discountCompositeGroup)
        {
            //后面计算折扣时会用到，获取所有未进行折扣计算的价格
            decimal totalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel);

            //赠送均不参与折扣（但是可能折上折）
            decimal totalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel);

            //商品数量会可能零头，如果子项数量的改价方式这用这种折扣算法（每个数量的单价都是一样的）
            decimal discountMoney = (decimal)basketItem.ManualAmount;

            // Same derivation as the timing amount variant: the fixed ManualAmount divided by
            // Quantity gives the unit price. Totals are read for the model without a mode or
            // subject filter.
            decimal discountPrice = NumberUtil.getPriceAfterRound(discountMoney / basketItem.Quantity);

            // A zero item price gives a rate of zero instead of dividing by zero.
            decimal discount = totalPrice == decimal.Zero ? decimal.Zero : NumberUtil.getRateAfterRound(discountPrice / totalPrice * 100);

            DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup,
                basketItem);
            discountComposite.CalculateType = CalculateType.Money;
            discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = discount;
            discountComposite.DiscountPrice = totalPrice - discountPrice;
            discountComposite.DiscountMoney = totalMoney - discountMoney;
            discountComposite.CredentialMoney = discountMoney;
            discountComposite.CredentialPrice = totalPrice;

            basketItem.addDiscountComposite(discountComposite);
        }

        /**
         * 价格
         */

        private void addManualPrice(DiscountResult result, BasketItem basketItem,
                DiscountCompositeGroup discountCompositeGroup)
        {
            //后面计算折扣时会用到，获取所有未进行折扣计算的价格
            decimal totalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel,
                null, SubjectType.Goods);

            //赠送均不参与折扣（但是可能折上折）
            decimal totalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel,
                null, SubjectType.Goods);

            // ManualPrice is the fixed unit price, and the totals are read for SubjectType.Goods
            // only. Example: ManualPrice 8, Quantity 3, totalPrice 10 and totalMoney 30 give money
            // 24, rate 80, and reductions of 2 per unit and 6 for the line.
            decimal discountPrice = (decimal)basketItem.ManualPrice;

            //金额为改价后的实际计价 且不能再减余额
            decimal discountMoney = NumberUtil
                .getMoneyAfterRound(discountPrice * basketItem.Quantity);

            decimal discount = totalPrice == decimal.Zero ? decimal.Zero : NumberUtil.getRateAfterRound(discountPrice / totalPrice * 100);

            DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup,
                basketItem);
            // The composite is tagged with SubjectType.Goods to match the subject its totals were
            // read for.
            discountComposite.SubjectType = SubjectType.Goods;
            discountComposite.CalculateType = CalculateType.Money;
            discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = discount;
            discountComposite.DiscountPrice = totalPrice - discountPrice;
            discountComposite.DiscountMoney = totalMoney - discountMoney;
            discountComposite.CredentialMoney = discountMoney;
            discountComposite.CredentialPrice = totalPrice;

            basketItem.addDiscountComposite(discountComposite);
        }

        /**
         * 折扣
         */

        private void addManualDiscount(DiscountResult result, BasketItem basketItem,
                DiscountCompositeGroup discountCompositeGroup)

        {
            //后面计算折扣时会用到，获取所有未进行折扣计算的价格
            decimal totalPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel,
                DiscountMode.Enjoy_Promotion, null);

            //赠送均不参与折扣（但是可能折上折）
            decimal totalMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel,
                DiscountMode.Enjoy_Promotion, null);


            decimal discount = (decimal)basketItem.ManualDiscount;

            // The discounted unit price is the rounded share of the unit total, e.g. 12.5 at
            // discount 90 gives 11.25.
            decimal discountPrice = NumberUtil
                .getPriceAfterRound(totalPrice * discount / 100);

            // The line money is rebuilt from the rounded unit price, so Quantity 2 gives 22.5.
            // totalMoney only enters the money reduction.
            decimal discountMoney = NumberUtil
                .getMoneyAfterRound(discountPrice * basketItem.Quantity);

            DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup,
                basketItem);
            // The composite uses Enjoy_Promotion mode, the same mode its totals were read with.
            discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
            discountComposite.CalculateType = CalculateType.Discount;
            discountComposite.DiscountType = DiscountType.ITEM_MANUAL_DISCOUNT;
            discountComposite.Quantity = basketItem.Quantity;
            discountComposite.Discount = (decimal)basketItem.ManualDiscount;
            discountComposite.DiscountPrice = totalPrice - discountPrice;
            discountComposite.DiscountMoney = totalMoney - discountMoney;
            discountComposite.CredentialMoney = discountMoney;
            discountComposite.CredentialPrice = totalPrice;// 纯利价格

            basketItem.addDiscountComposite(discountComposite);
        }
    }
}
