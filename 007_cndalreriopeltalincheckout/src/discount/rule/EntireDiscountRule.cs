/*
 * Applies one order-wide discount to the checkout basket. Switches on the context choose between
 * three kinds: a percentage of the order, a target final price, or a fixed amount to deduct.
 * calculate filters the shared items, then takes the percentage path, or runs the tax calculator
 * and takes a price/deduct path whose total comes from getEntireDiscountMoney. Each path may
 * remove items flagged VirtualFixPrice from the item list in place. It then spreads the discount
 * over the remaining items from last to first, rounding each share and giving the closing item the
 * remainder, so the shares add up to the exact total. The composites are attached to the items and
 * gathered in one group that is added to the result.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule {
    /// <summary>
    /// 计算整体打折和整单折扣
    /// </summary>
    public class EntireDiscountRule : SingleDiscountRule, DiscountRule {
        /// <summary>
        /// Adds this instance to the DiscountRegistrator singleton; nothing in this class calls it.
        /// </summary>
        public void init() {
            DiscountRegistrator.Instance.addRule(this);
        }

        /// <summary>
        /// Every DiscountModel this rule builds takes this type, so the filter and all composites
        /// are tied to ENTIRE_DISCOUNT.
        /// </summary>
        public DiscountModelType getDiscountModelType() {
            return DiscountModelType.ENTIRE_DISCOUNT;
        }

        /// <summary>
        /// Builds a fresh model and group on each call, so each successful pass records exactly one
        /// new group.
        /// </summary>
        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context) {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }
        /// <summary>
        /// <para>整单折扣和整体打折只能使用原价，因此，将已使用了促销折扣的商品过滤掉。</para>
        /// </summary>
        public List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext,
            List<BasketItem> basketItems) {
            // A one-element list with a model of this rule's own type, handed to the filter
            // together with the items.
            List<DiscountModel> discountModels = new List<DiscountModel> {
                new DiscountModel(getDiscountModelType())
            };
            return handlerContext.RuleFilter.basketItemsEnjoyExceptDiscountModel(basketItems, discountModels);
        }

        /// <summary>
        /// Returns false when none of the three entire switches is open or no item survives the
        /// filter; otherwise it returns whatever the chosen path returns.
        /// </summary>
        public bool calculate(DiscountContext context, DiscountResult result) {
            if (!context.isOpenEntirePrice() && !context.isOpenEntireDiscount() && !context.isOpenEntireDeductAmount()) {
                return false;
            }
            // The filtered list is the one the paths below shrink in place when they drop
            // VirtualFixPrice items.
            List<BasketItem> shareBasketItems = filterBasketItems(context, result.HandlerContext, result.DiscountBasketItems);
            if (shareBasketItems.Count <= 0) {
                return false;
            }

            // The percentage switch wins over the price and deduct switches, and its path skips
            // the tax calculation below.
            if (context.isOpenEntireDiscount()) {
               return addByEntireDiscount(context, result, shareBasketItems);
            }

            // 先计算税金和服务费
            TaxCalculator taxCalculator = new TaxCalculator(context, result);
            taxCalculator.calculate();

            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            // Items flagged VirtualFixPrice are left out of this sum. A zero sum sends the work to
            // the path that splits by original money instead of current money.
            decimal? totalMoneyExceptVirtualFix = getMoneyExceptVirtualFix(shareBasketItems, discountModel, null);
            if (totalMoneyExceptVirtualFix == 0M) {
                return addByZeroEntirePrice(context, result, shareBasketItems);
            }
            return addByEntirePrice(context, result, shareBasketItems);
        }
        /// <summary>
        /// 整单折扣
        /// </summary>
        private bool addByEntireDiscount(DiscountContext context, DiscountResult result, IList<BasketItem> basketItems) {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            // Only Enjoy_Promotion money counts here; when it is zero the rule does not apply and
            // false is returned.
            decimal totalMoney = getTotalMoney(basketItems, discountModel, DiscountMode.Enjoy_Promotion);
            if (totalMoney == decimal.Zero) {
                return false;
            }
            // EntireDiscount is the percentage left to pay. With 100.00 of goods and a value of
            // 85, the paid money rounds to 85.00, so preferentialAmount is 15.00.
            decimal totalDiscountMoney = NumberUtil.getMoneyAfterRound(totalMoney * context.EntireDiscount / 100);
            decimal preferentialAmount = totalMoney - totalDiscountMoney;
            decimal discount = context.EntireDiscount.GetValueOrDefault();
            // 原价设置为虚拟费用可能会造成不能折扣，如果存在此情况，则忽略虚拟费用设置
            decimal totalMoneyExceptVirtualFix = this.getMoneyExceptVirtualFix(basketItems, discountModel, DiscountMode.Enjoy_Promotion);
            // When the discount fits within the money of the items not flagged VirtualFixPrice,
            // those flagged items are removed from the list passed in. The rate is then recomputed
            // so the same preferentialAmount falls on the rest. With 100.00 in total, 20.00 of it
            // flagged and 15.00 off, the rate becomes (80 - 15) / 80 * 100 = 81.25.
            if (preferentialAmount <= totalMoneyExceptVirtualFix) {
                // Walking backwards while removing keeps the indexes of the items not yet visited
                // valid.
                for (int i = basketItems.Count - 1; i >= 0; i--) {
                    BasketItem basketItem = basketItems[i];
                    if (basketItem.VirtualFixPrice) {
                        basketItems.RemoveAt(i);
                    }
                }
                // 重新计算
                totalMoney = getTotalMoney(basketItems, discountModel, DiscountMode.Enjoy_Promotion);
                discount = NumberUtil.getRateAfterRound((totalMoney - preferentialAmount) / totalMoney * 100);
            }

            // The removal and the new rate above have already taken effect, so the list stays
            // changed even when nothing is recorded.
            if (!result.HandlerContext.DoCal) {
                //  此时算法返回有使用该规则，但没有产生任何折扣信息
                return true;
            }

            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
            // One use is counted per calculation.
            discountCompositeGroup.addUseCount(1);
            decimal accumulateMoney = 0M;
            decimal accumulateDiscountMoney = 0M;
            // Items are visited from last to first. Items with zero money are skipped and get no
            // composite.
            for (int i = basketItems.Count - 1; i >= 0; i--) {
                BasketItem basketItem = basketItems[i];

                decimal credentialMoney = getTotalMoney(basketItem, discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                if (credentialMoney.CompareTo(decimal.Zero) == 0) {
                    continue;
                }

                DiscountComposite discountComposite =
                    new DiscountComposite(discountCompositeGroup, basketItem);
                discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
                discountComposite.CalculateType = CalculateType.Money;
                discountComposite.DiscountType = DiscountType.ENTIRE_DISCOUNT;
                // Items carrying CUSTOMER_PASS_PRODUCT_DISCOUNT are marked Additional; the money
                // helpers at the end measure such items with SubjectType.Others.
                if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                    discountComposite.SubjectType = SubjectType.Additional;
                }
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.Discount = discount;

                accumulateMoney += credentialMoney;
                // The item whose money brings the running sum up to totalMoney takes
                // preferentialAmount less what has already been handed out, so it absorbs all
                // rounding. Every other item gets its money less its rounded paid money. Take a
                // rate of 81.25 on items of 50.00 and 30.00, with the 30.00 item visited first. If
                // 24.375 rounds to 24.38, that item gets 5.62, and the 50.00 item, which completes
                // the 80.00, gets 15.00 - 5.62 = 9.38.
                if (accumulateMoney.CompareTo(totalMoney) == 0) {
                    discountComposite.DiscountMoney = preferentialAmount - accumulateDiscountMoney;
                } else {
                    discountComposite.DiscountMoney = credentialMoney - NumberUtil.getMoneyAfterRound(credentialMoney * discountComposite.Discount / 100);
                }
                accumulateDiscountMoney += discountComposite.DiscountMoney;
                decimal totalPrice = getTotalPrice(basketItem, discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                // DiscountPrice is a per-unit figure: the price from getTotalPrice minus the
                // rounded per-unit money still to pay after this item's DiscountMoney.
                discountComposite.DiscountPrice = totalPrice - NumberUtil.getPriceAfterRound((credentialMoney - discountComposite.DiscountMoney) / discountComposite.Quantity);
                discountComposite.CredentialPrice = totalPrice;
                discountComposite.CredentialMoney = credentialMoney;
                basketItem.addDiscountComposite(discountComposite);
            }
            result.addDiscountCompositeGroup(discountCompositeGroup);
            return true;
        }
        
        /// <summary>
        /// Handles the target-price and deduct-amount switches while the items not flagged
        /// VirtualFixPrice still have money. The discount total comes from getEntireDiscountMoney
        /// and is split between No_Enjoy_Promotion and Enjoy_Promotion money.
        /// </summary>
        private bool addByEntirePrice(DiscountContext context, DiscountResult result, IList<BasketItem> basketItems) {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            decimal totalMoney = getTotalMoney(basketItems, discountModel, null);
            decimal discountMoney = getEntireDiscountMoney(context, result, basketItems);
            decimal totalMoneyExceptVirtualFix = getMoneyExceptVirtualFix(basketItems, discountModel, null);
            // Same in-place removal of VirtualFixPrice items as the percentage path, followed by a
            // fresh total.
            if (discountMoney <= totalMoneyExceptVirtualFix) {
                for (int i = basketItems.Count - 1; i >= 0; i--) {
                    BasketItem basketItem = basketItems[i];
                    if (basketItem.VirtualFixPrice) {
                        basketItems.RemoveAt(i);
                    }
                }
                // 重新计算
                totalMoney = getTotalMoney(basketItems, discountModel, null);
            }
            // The rate uses the total after any removal: 200.00 with 40.00 off gives 80. It is
            // computed before the DoCal check.
            decimal discount = NumberUtil.getRateAfterRound((totalMoney - discountMoney) / totalMoney * 100);

            if (!result.HandlerContext.DoCal) {
                //  此时算法返回有使用该规则，但没有产生任何折扣信息
                return true;
            }

            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
            discountCompositeGroup.addUseCount(1);

            // The discount is split between modes in proportion to money. With 200.00 in total,
            // 50.00 of it No_Enjoy_Promotion, and 40.00 off, that part gets round(40 * 50 / 200) =
            // 10.00. The Enjoy_Promotion part then gets the remaining 30.00 over 150.00, so the
            // two parts add up exactly.
            decimal totalMoneyOfNoEnjoyPromotion = getTotalMoney(basketItems, discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion);
            if (totalMoneyOfNoEnjoyPromotion != decimal.Zero) {
                decimal discountMoneyOfNoEnjoyPromotion = NumberUtil.getMoneyAfterRound(discountMoney * totalMoneyOfNoEnjoyPromotion / totalMoney);
                addByEntirePrice(basketItems, discountCompositeGroup, totalMoneyOfNoEnjoyPromotion, discountMoneyOfNoEnjoyPromotion, discount, DiscountMode.No_Enjoy_Promotion);
                discountMoney -= discountMoneyOfNoEnjoyPromotion;
                totalMoney -= totalMoneyOfNoEnjoyPromotion;
            }
            // A zero remainder means all the money sat in No_Enjoy_Promotion, so no second pass is
            // made.
            if (totalMoney != decimal.Zero) {
                addByEntirePrice(basketItems, discountCompositeGroup, totalMoney, discountMoney, discount, DiscountMode.Enjoy_Promotion);
            }
            result.addDiscountCompositeGroup(discountCompositeGroup);
            return true;
        }

        /// <summary>
        /// Spreads totalDiscountMoney over the items' money in one discount mode, using a rate
        /// fixed by the caller. totalMoney must equal the sum of these items' money in that mode
        /// for the closing item to take the remainder; otherwise every share comes from the rate
        /// alone.
        /// </summary>
        private void addByEntirePrice(IList<BasketItem> basketItems, DiscountCompositeGroup discountCompositeGroup, decimal totalMoney, decimal totalDiscountMoney, decimal discount, DiscountMode discountMode) {
            decimal accumulateMoney = 0M;
            decimal accumulateDiscountMoney = 0M;
            for (int i = basketItems.Count - 1; i >= 0; i--) {
                BasketItem basketItem = basketItems[i];

                decimal credentialMoney = getTotalMoney(basketItem, discountCompositeGroup.DiscountModel, discountMode);
                // Items with no money in this mode are skipped, so they get no composite for it.
                if (credentialMoney.CompareTo(decimal.Zero) == 0) {
                    continue;
                }

                DiscountComposite discountComposite =
                    new DiscountComposite(discountCompositeGroup, basketItem);
                discountComposite.DiscountMode = discountMode;
                discountComposite.CalculateType = CalculateType.Money;
                discountComposite.DiscountType = DiscountType.ENTIRE_DISCOUNT;
                if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                    discountComposite.SubjectType = SubjectType.Additional;
                }
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.Discount = discount;
                discountComposite.CredentialPrice = getTotalPrice(basketItem, discountCompositeGroup.DiscountModel, discountMode);
                // This is the same value as credentialMoney above, stored on the composite.
                discountComposite.CredentialMoney = getTotalMoney(basketItem, discountCompositeGroup.DiscountModel, discountMode);
                accumulateMoney += credentialMoney;
                // Remainder rule as in the percentage path: the item that completes totalMoney
                // takes whatever is left of totalDiscountMoney.
                if (accumulateMoney.CompareTo(totalMoney) == 0) {
                    discountComposite.DiscountMoney = totalDiscountMoney - accumulateDiscountMoney;
                } else {
                    discountComposite.DiscountMoney = discountComposite.CredentialMoney - NumberUtil.getMoneyAfterRound(discountComposite.CredentialMoney * discountComposite.Discount / 100);
                }
                accumulateDiscountMoney += discountComposite.DiscountMoney;
                discountComposite.DiscountPrice = discountComposite.CredentialPrice - NumberUtil.getPriceAfterRound((discountComposite.CredentialMoney - discountComposite.DiscountMoney) / discountComposite.Quantity);
                basketItem.addDiscountComposite(discountComposite);
            }
        }

        /// <summary>
        /// Used when calculate found no money on the items not flagged VirtualFixPrice. The
        /// discount is spread by original money, and the rate recorded on each composite is zero
        /// because shares are set as money directly.
        /// </summary>
        private bool addByZeroEntirePrice(DiscountContext context, DiscountResult result, IList<BasketItem> basketItems) {
            decimal discountMoney = getEntireDiscountMoney(context, result, basketItems);

            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            decimal totalMoneyExceptVirtualFix = getMoneyExceptVirtualFix(basketItems, discountModel, null);
            // Unlike the other paths, no total is recomputed after the removal; the original money
            // below is read from the list as it stands.
            if (discountMoney <= totalMoneyExceptVirtualFix) {
                for (int i = basketItems.Count - 1; i >= 0; i--) {
                    BasketItem basketItem = basketItems[i];
                    if (basketItem.VirtualFixPrice) {
                        basketItems.RemoveAt(i);
                    }
                }
            }

            if (!result.HandlerContext.DoCal) {
                //  此时算法返回有使用该规则，但没有产生任何折扣信息
                return true;
            }

            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context);
            discountCompositeGroup.addUseCount(1);

            // Shares follow each item's original money. Passing no mode gives the whole sum, from
            // which the No_Enjoy_Promotion part is split off.
            decimal totalOriginalMoney = getTotalOriginalMoney(basketItems, discountCompositeGroup.DiscountModel, null);
            decimal totalOriginalMoneyOfNoEnjoyPromotion = getTotalOriginalMoney(basketItems, discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion);
            if (totalOriginalMoneyOfNoEnjoyPromotion != decimal.Zero) {
                // Proportional split as in addByEntirePrice: 10.00 off with 25.00 of 100.00
                // original money in No_Enjoy_Promotion gives that part 2.50, and the
                // Enjoy_Promotion pass gets 7.50.
                decimal discountMoneyOfNoEnjoyPromotion = NumberUtil.getMoneyAfterRound(discountMoney * totalOriginalMoneyOfNoEnjoyPromotion / totalOriginalMoney);

                // 计算1.使用了会员价格的，2.没有使用过这个折扣，并且还没有使用促销的（有可能是因为进价为0或商品没有设置成享受促销折扣）
                addByZeroEntirePrice(basketItems, discountCompositeGroup, totalOriginalMoneyOfNoEnjoyPromotion,
                    discountMoneyOfNoEnjoyPromotion, DiscountMode.No_Enjoy_Promotion);
                discountMoney -= discountMoneyOfNoEnjoyPromotion;
                totalOriginalMoney -= totalOriginalMoneyOfNoEnjoyPromotion;
            }

            // 剩下是能够使用促销的商品
            addByZeroEntirePrice(basketItems, discountCompositeGroup, totalOriginalMoney, discountMoney, DiscountMode.Enjoy_Promotion);

            result.addDiscountCompositeGroup(discountCompositeGroup);
            return true;
        }

        /// <summary>
        /// Unlike the other inner loops, every visited item gets a composite, even one with zero
        /// original money. The walk stops as soon as the handed-out sum equals totalDiscountMoney,
        /// so items earlier in the list may get none. With totalDiscountMoney of zero and a nonzero
        /// original total, it stops after the first visited item.
        /// </summary>
        private void addByZeroEntirePrice(IList<BasketItem> basketItems, DiscountCompositeGroup discountCompositeGroup,
            decimal totalOriginalMoney, decimal totalDiscountMoney, DiscountMode discountMode) {
            decimal accumulateOriginalMoney = 0M;
            decimal accumulateDiscountMoney = 0M;
            for (int i = basketItems.Count - 1; i >= 0; i--) {
                BasketItem basketItem = basketItems[i];

                decimal originalMoney = getTotalOriginalMoney(basketItem, discountCompositeGroup.DiscountModel, discountMode);

                DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
                discountComposite.DiscountMode = discountMode;
                discountComposite.CalculateType = CalculateType.Money;
                discountComposite.DiscountType = DiscountType.ENTIRE_DISCOUNT;
                if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                    discountComposite.SubjectType = SubjectType.Additional;
                }
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.Discount = decimal.Zero;
                discountComposite.CredentialPrice = getTotalPrice(basketItem, discountCompositeGroup.DiscountModel, discountMode);
                discountComposite.CredentialMoney = getTotalMoney(basketItem, discountCompositeGroup.DiscountModel, discountMode);
                accumulateOriginalMoney += originalMoney;
                if (accumulateOriginalMoney.CompareTo(totalOriginalMoney) == 0) {
                    discountComposite.DiscountMoney = totalDiscountMoney - accumulateDiscountMoney;
                } else {
                    // Take 10.00 over original money of 70.00 (visited first) and 30.00. The first
                    // item gets round(10 * 70 / 100) = 7.00, and the second, which completes the
                    // 100.00, gets 10.00 - 7.00 = 3.00.
                    discountComposite.DiscountMoney = NumberUtil.getMoneyAfterRound(totalDiscountMoney * originalMoney / totalOriginalMoney);
                }
                accumulateDiscountMoney += discountComposite.DiscountMoney;
                discountComposite.DiscountPrice = discountComposite.CredentialPrice - NumberUtil.getPriceAfterRound((discountComposite.CredentialMoney - discountComposite.DiscountMoney) / discountComposite.Quantity);
                basketItem.addDiscountComposite(discountComposite);

                if (accumulateDiscountMoney.CompareTo(totalDiscountMoney) == 0) {
                    return;
                }
            }
        }

        /// <summary>
        /// 获取活动设置的优惠总价格
        /// </summary>
        private decimal getEntireDiscountMoney(DiscountContext context, DiscountResult result, IList<BasketItem> shareBasketItems) {
            // Reached only when the percentage switch is off, so the deduct branch covers the case
            // where the price switch is off and the deduct switch is on.
            if (context.isOpenEntirePrice()) {
                return getEntireDiscountMoneyByPrice(context, result, shareBasketItems);
            }
            return getEntireDiscountMoneyByDeductAmount(context, result, shareBasketItems);
        }
        /// <summary>
        /// 根据抵扣金额计算
        /// </summary>
        private decimal getEntireDiscountMoneyByDeductAmount(DiscountContext context, DiscountResult result, IList<BasketItem> shareBasketItems) {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            // 1. 净商品总价
            decimal totalMoney = getTotalMoney(shareBasketItems, discountModel, null);
            // The deduction is capped at the shared items' money, so deducting 30.00 from 25.00
            // gives 25.00. With EntireDeductAmount null, the lifted comparison is false and zero
            // is returned.
            if (context.EntireDeductAmount > totalMoney) {
                return totalMoney;
            }
            return context.EntireDeductAmount.GetValueOrDefault();  
        }
        /// <summary>
        /// 根据金额设置, 计算要优惠的商品金额
        /// </summary>
        private decimal getEntireDiscountMoneyByPrice(DiscountContext context, DiscountResult result, IList<BasketItem> shareBasketItems) {
            // Turns a target final price into a pre-tax discount for the items taking part. Two
            // amounts, what is still owed and what the target allows, have the same excluded parts
            // taken away: the service fee, the excluded items' money with tax, and the tax counted
            // by getDisableBasketTaxMoney. What is left of the target is then scaled onto the
            // discounting money.
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            // 不参与整体打折的商品
            List<BasketItem> disableEntireBasketItems = getDisableEntireBasketItems(result, shareBasketItems);
            // 所有商品的金额
            decimal totalMoney = getTotalMoney(result.DiscountBasketItems, discountModel, null);
            // 不参与整体打折的商品的金额
            decimal disableEntireMoney = getDisableEntireMoney(discountModel, null, disableEntireBasketItems);
            // 此时用于整体打折的商品金额
            decimal discountingMoney = totalMoney - disableEntireMoney;
            // 获取服务费(不参与整体打折)
            decimal serviceFee = getDisableEntireServiceWithTax(context, result, disableEntireBasketItems, totalMoney);
            
            // What is still owed on the whole order, before rounding.
            decimal surplusMoney = result.TotalAmountWithoutRounding - result.TotalPaidAmount;
            // The target less PassProductDiscountTotalAmountWithTax. EntirePrice must hold a
            // value, because .Value on an empty nullable throws InvalidOperationException.
            decimal tempSurplusMoney = context.EntirePrice.Value - result.PassProductDiscountTotalAmountWithTax;
            
            // 去除服务费
            surplusMoney -= serviceFee;
            tempSurplusMoney -= serviceFee;
            
            // 去除整体打折不支持参与的商品
            decimal disableEntireMoneyWithTax = getDisableEntireMoneyWithTax(discountModel, null, disableEntireBasketItems);
            surplusMoney -= disableEntireMoneyWithTax;
            tempSurplusMoney -= disableEntireMoneyWithTax;
            // 减去参与整体打折商品的税金
            decimal disableTaxMoney = getDisableBasketTaxMoney(result, disableEntireBasketItems);
            surplusMoney -= disableTaxMoney;
            tempSurplusMoney -= disableTaxMoney;
            
            // A target below the excluded parts is clamped to zero, so when something is still
            // owed the whole discounting money becomes the discount.
            if (tempSurplusMoney < decimal.Zero) {
                tempSurplusMoney = 0M;
            }
            // With nothing owed, the ratio below can't be formed. Instead the clamped target is
            // made pre-tax by dividing by one plus the combined rate, and it is returned negated.
            // For example, 11.50 at a rate of 0.15 gives -10.00, so the result here is zero or
            // negative.
            if (surplusMoney == decimal.Zero) {
                decimal taxRate = getTaxRateByZeroMoney(context, result);
                return NumberUtil.getMoneyAfterRound((decimal.Zero - tempSurplusMoney) / (decimal.One + taxRate));
            }
            // With discountingMoney 100.00, 115.00 owed and 92.00 of target left, the money to pay
            // is round(92 * 100 / 115) = 80.00, and the discount is 20.00.
            decimal tempTotalMoney = NumberUtil.getMoneyAfterRound(tempSurplusMoney * discountingMoney / surplusMoney);
            return discountingMoney - tempTotalMoney;
        }

        /// <summary>
        /// 获取整体打折时不支持使用的商品
        /// </summary>
        private List<BasketItem> getDisableEntireBasketItems(DiscountResult result, IList<BasketItem> shareBasketItems) {
            // An item counts as excluded only when it neither enjoys ENTIRE_DISCOUNT according to
            // DiscountModelTypeUtil nor is in the shared list. The whole basket is scanned.
            List<BasketItem> disableEntireBasketItems = new List<BasketItem>();
            foreach (BasketItem basketItem in result.DiscountBasketItems) {
                // 1.可享受整体打折的商品跳过
                if (DiscountModelTypeUtil.enjoyDiscount(result.DiscountContext, basketItem, DiscountModelType.ENTIRE_DISCOUNT)) {
                    continue;
                }
                // 2.参与分摊的商品跳过
                if (shareBasketItems.Contains(basketItem)) {
                    continue;
                }
                disableEntireBasketItems.Add(basketItem);
            }
            return disableEntireBasketItems;
        }

        private decimal getDisableEntireServiceWithTax(DiscountContext context, DiscountResult result, List<BasketItem> basketItems, decimal totalMoney) {
            // With the switch off, the full service fee with tax is taken out. With it on, only
            // the fee the result gives for the excluded items is taken out, or zero when the
            // basket money is zero.
            if (!DiscountSwitch.serviceFeeBaseOnDiscountResult(context.UserId)) {
                return result.ServiceFeeWithTax;
            }
            if (totalMoney != decimal.Zero) {
                return result.getServiceFeeWithTax(basketItems);
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Builds a combined rate as a fraction, used only when nothing is owed. Tax counts when
        /// the first item in DiscountBasketItems needs it, so that list must not be empty. With tax
        /// at 10, a service fee at 5 and tax levied on the fee, the rate is 0.10 + 0.05 + 0.005 =
        /// 0.155.
        /// </summary>
        private decimal getTaxRateByZeroMoney(DiscountContext context, DiscountResult result) {
            decimal rate = 0M;
            if (context.TaxFeeRate != null) {
                if (result.DiscountBasketItems[0].needCollectTax()) {
                    rate += context.TaxFeeRate.Value / 100;
                }
            }
            if (context.ServiceFeeRate != null) {
                if (DiscountSwitch.serviceFeeBaseOnDiscountResult(context.UserId)) {
                    rate += context.ServiceFeeRate.Value / 100;
                    if (DiscountSwitch.serviceFeeLevyTax(context.UserId) && context.TaxFeeRate != null) {
                        rate += context.ServiceFeeRate.Value / 100 * (context.TaxFeeRate.Value/100);
                    }
                }
            }
            return rate;
        }

        /// <summary>
        /// 获取去除虚拟费用后享受整体打折的商品总价
        /// </summary>
        private decimal getMoneyExceptVirtualFix(IList<BasketItem> basketItems, DiscountModel discountModel, DiscountMode? discountMode) {
            // Sums item money while skipping items flagged VirtualFixPrice; an empty list gives
            // zero.
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems) {
                if (basketItem.VirtualFixPrice) {
                    continue;
                }
                totalMoney += getTotalMoney(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }

        /// <summary>
        /// 获取整体不能打折商品的金额
        /// </summary>
        private decimal getDisableEntireMoney(DiscountModel discountModel, DiscountMode? discountMode, List<BasketItem> basketItems) {
            // Sums the money of the excluded items in the given mode.
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems) {
                totalMoney += getTotalMoney(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }

        /// <summary>
        /// Returns zero unless openTaxByOriginal is on. When it is on, it sums the tax of every
        /// basket item that is not in the given list, that is, of the items taking part.
        /// </summary>
        private decimal getDisableBasketTaxMoney(DiscountResult result, IList<BasketItem> excludeBis) {
            if (!DiscountSwitch.openTaxByOriginal(result.DiscountContext.UserId)) {
                return decimal.Zero;
            }
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in result.DiscountBasketItems) {
                if (excludeBis.Contains(basketItem)) {
                    continue;
                }
                totalMoney += basketItem.getTotalTaxMoney(null, null, null);
            }
            return totalMoney;
        }

        /// <summary>
        /// Sums the excluded items' money including tax, so it can be taken out of the
        /// tax-inclusive surpluses.
        /// </summary>
        private decimal getDisableEntireMoneyWithTax(DiscountModel discountModel, DiscountMode? discountMode, List<BasketItem> basketItems) {
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems) {
                totalMoney += getTotalMoneyWithTax(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }

        private decimal getTotalMoneyWithTax(ICollection<BasketItem> basketItems, DiscountModel discountModel, DiscountMode? discountMode)
        {
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems)
            {
                totalMoney += getTotalMoneyWithTax(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }

        /// <summary>
        /// Sums per-item money through the single-item helper below, so customer-pass items are
        /// measured the same way here as there.
        /// </summary>
        private decimal getTotalMoney(ICollection<BasketItem> basketItems, DiscountModel discountModel, DiscountMode? discountMode) {
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems) {
                totalMoney += getTotalMoney(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }

        /// <summary>
        /// Same sum over original money.
        /// </summary>
        private decimal getTotalOriginalMoney(ICollection<BasketItem> basketItems, DiscountModel discountModel, DiscountMode? discountMode) {
            decimal totalMoney = decimal.Zero;
            foreach (BasketItem basketItem in basketItems) {
                totalMoney += getTotalOriginalMoney(basketItem, discountModel, discountMode);
            }
            return totalMoney;
        }
        /// <summary>
        /// Items carrying CUSTOMER_PASS_PRODUCT_DISCOUNT are measured with SubjectType.Others; all
        /// others are measured with no subject type.
        /// </summary>
        private decimal getTotalMoneyWithTax(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode) {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                return basketItem.getTotalMoneyWithTax(discountModel, discountMode, SubjectType.Others);
            }
            return basketItem.getTotalMoneyWithTax(discountModel, discountMode, null);
        }
        /// <summary>
        /// Money still unpaid, with the same subject-type choice as above.
        /// </summary>
        private decimal getTotalMoney(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode) {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                return basketItem.getTotalMoneyWithoutPaid(discountModel, discountMode, SubjectType.Others);
            }
            return basketItem.getTotalMoneyWithoutPaid(discountModel, discountMode, null);
        }
        /// <summary>
        /// Original money, with the same subject-type choice.
        /// </summary>
        private decimal getTotalOriginalMoney(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode) {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                return basketItem.getTotalOriginalMoney(discountModel, discountMode, SubjectType.Others);
            }
            return basketItem.getTotalOriginalMoney(discountModel, discountMode, null);
        }
        /// <summary>
        /// The price used as CredentialPrice and as the base of DiscountPrice, with the same
        /// subject-type choice.
        /// </summary>
        private decimal getTotalPrice(BasketItem basketItem, DiscountModel discountModel, DiscountMode? discountMode) {
            if (basketItem.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT)) {
                return basketItem.getTotalPrice(discountModel, discountMode, SubjectType.Others);
            }
            return basketItem.getTotalPrice(discountModel, discountMode, null);
        }
    }
}
