/*
 * Prepares a DiscountContext before discount calculation and finishes a DiscountResult after it,
 * through one shared instance. attachBeforeCalculate first sets the process-wide money rounding
 * type, then fills default tax rates and looks up coupon, card and cash coupon rules. It also
 * reorders prepaid cards and rebuilds the basket list with add-on items normalized and batch
 * splits added. Package part rules and third-party discounts run last, so they work on that
 * rebuilt list. attachAfterCalculate drops promotion reasons for rules that were applied, then
 * runs tax, pay fee, final discount and rounding in a fixed order on the result.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.util;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// Singleton with a private constructor; it holds no per-call fields, so all state lives in the
    /// context and result passed in, apart from the static rounding type set in
    /// attachMoneyRoundType.
    /// </summary>
    public class AttachCalculator
    {
        private static AttachCalculator instance = new AttachCalculator();

        private AttachCalculator() { }

        public static AttachCalculator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 计算优惠前的附属数据获取
        /// </summary>
        public void attachBeforeCalculate(DiscountContext context)
        {
            //设置金额精度
            attachMoneyRoundType(context);
            //设置税费率
            attachTaxFeeRate(context);
            //获取优惠券
            attachPromotionCoupons(context);
            //预付卡规则
            attachPrepaidCards(context);
            //储值卡规则
            attachShoppingCards(context);
            //积分卡规则
            attachCustomerPrivilegeCards(context);
            //现金券规则
            attachCashCoupons(context);
            //处理商品项规则
            attachBasketItem(context);
            //套餐部分优惠规则
            attachAttrPackPartRules(context);
            //处理第三方优惠规则
            attachThirdDiscounts(context);
        }

        /// <summary>
        /// 计算优惠后的附属数据获取
        /// </summary>
        public void attachAfterCalculate(DiscountContext context, DiscountResult result)
        {
            // Runs before the reason handling so that the loop over result.DiscountBasketItems
            // sees the items as merged or split.
            result.mergeOrSplit();
            //设置开启优惠缓存
            result.IsOpenCache = true;
            // Done before tax and totals are computed; it only touches the handler context's
            // reason list.
            handlerPromotionReason(context, result);
            //计算优惠后商品项的税费
            TaxCalculator taxCalculator = new TaxCalculator(context, result);
            // The calls below run in this fixed sequence on the same result: tax, pay fee, final
            // discount, then whole-order rounding.
            taxCalculator.calculate();
            //设置支付金额
            result.calPayFee();
            //优惠后总计优惠金额
            FinaDiscountCalculator finaDiscountCalculator = new FinaDiscountCalculator(context, result);
            finaDiscountCalculator.calculate();
            //整单四舍五入
            RoundingCalculator.Instance.setRounding(context, result);
        }

        /// <summary>
        /// 优惠规则命中的原因结果，区分优惠需剔除
        /// </summary>
        /// <param name="Context"></param>
        /// <param name="result"></param>
        private void handlerPromotionReason(DiscountContext Context, DiscountResult result)
        {
            // For every discount composite attached to any result item, the reason entry of its
            // rule configuration is removed, so only rules that did not end up applied keep a
            // reason; a rule used on several items is removed once per use.
            foreach (BasketItem basketItem in result.DiscountBasketItems)
            {
                foreach (DiscountComposite discountComposite in basketItem.DiscountComposites)
                {
                    PromotionRuleConfiguration promotionRuleConfiguration = discountComposite.DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration;

                    result.HandlerContext.removePromotionReason(promotionRuleConfiguration);
                }
            }
        }

        #region 处理第三方优惠相关

        /// <summary>
        /// 处理第三方优惠规则
        /// 第三方优惠起作用的前提：没有使用过优惠卷和按批次计算成本的设置
        /// </summary>
        /// <param name="context"></param>
        private void attachThirdDiscounts(DiscountContext context)
        {
            // No third-party discounts means nothing to spread and the batch grouping is skipped.
            if (context.ThirdDiscounts.Count <= 0)
                return;
            // Third-party discounts already attached to some basket item are skipped below, so the
            // same discount is not applied twice.
            List<ThirdDiscount> useRules = getThirdDiscounts(context);
            // Lists in this dictionary are mutated by doThirdDiscountProduct, so later items with
            // the same batch uid see what earlier ones consumed.
            Dictionary<long, List<BasketItem>> bisDict = BasketItemUtil.groupItemsByBatchUid(context.Basket.BasketItems);
            foreach (ThirdDiscount thirdDiscount in context.ThirdDiscounts)
            {
                if (useRules.Contains(thirdDiscount))
                    continue;
                // One group per third-party discount, shared by every composite created for its
                // items.
                DiscountCompositeGroup dcg = initDiscountCompositeGroup(thirdDiscount);
                decimal __discountAmount = thirdDiscount.discountAmount;
                decimal __incomeAmount = thirdDiscount.incomeAmount;
                decimal _remainDiscountAmount = __discountAmount;
                decimal _remainIncomeAmount = __incomeAmount;
                decimal __totalSellAmount = thirdDiscount.totalSellAmount;
                decimal _remainSellAmount = __totalSellAmount;
                // Discount and income are split by sell amount, with the last item taking the
                // remainder so the parts add up exactly. Example: discount 10 over items selling
                // 10, 10 and 10 (total 30): if rounding gives 3.33 for each of the first two, the
                // third gets 10 - 6.66 = 3.34.
                foreach (ThirdDiscountItem item in thirdDiscount.items)
                {
                    // Subtracted before the share is computed, so the item whose sell amount
                    // exhausts the total sees 0 and takes the remainder instead of a rounded
                    // share.
                    _remainSellAmount = _remainSellAmount - item.sellAmount;
                    decimal itemDiscountAmount = getItemDiscountAmount(item, __totalSellAmount, _remainSellAmount, __discountAmount, _remainDiscountAmount);
                    _remainDiscountAmount = _remainDiscountAmount - itemDiscountAmount;
                    decimal itemIncomeAmount = getItemIncomeAmount(item, __totalSellAmount, _remainSellAmount, __incomeAmount, _remainIncomeAmount);
                    _remainIncomeAmount = _remainIncomeAmount - itemIncomeAmount;
                    doThirdDiscount(context, dcg, bisDict, item, itemDiscountAmount, itemIncomeAmount);
                }
            }
        }

        /// <summary>
        /// 处理第三方优惠
        /// </summary>
        private void doThirdDiscount(DiscountContext context, DiscountCompositeGroup dcg, Dictionary<long, List<BasketItem>> bisDict, ThirdDiscountItem item, decimal totalDiscountAmount, decimal totalIncomeAmount)
        {
            // Product items go straight to their batch group; combo items are split again over
            // their products. Items of another type, or whose batch uid has no basket items, get
            // no composite.
            if (item is ThirdDiscountProductItem)
            {
                ThirdDiscountProductItem tdpi = item as ThirdDiscountProductItem;
                List<BasketItem> bis;
                if (bisDict.TryGetValue(tdpi.batchUid, out bis))
                {
                    doThirdDiscountProduct(context, dcg, bis, tdpi, totalDiscountAmount, totalIncomeAmount);
                }
            }
            else if (item is ThirdDiscountComboItem)
            {
                // Same remainder-absorbing split as in attachThirdDiscounts, but over the combo's
                // products and the combo's own totalSellAmount.
                ThirdDiscountComboItem tdci = item as ThirdDiscountComboItem;
                decimal _remainDiscountAmount = totalDiscountAmount;
                decimal _remainIncomeAmount = totalIncomeAmount;
                decimal __totalSellAmount = tdci.totalSellAmount;
                decimal _remainSellAmount = __totalSellAmount;
                foreach (ThirdDiscountProductItem tpi in tdci.products)
                {
                    _remainSellAmount = _remainSellAmount - tpi.sellAmount;
                    decimal itemDiscountAmount = getItemDiscountAmount(tpi, __totalSellAmount, _remainSellAmount, totalDiscountAmount, _remainDiscountAmount);
                    _remainDiscountAmount = _remainDiscountAmount - itemDiscountAmount;
                    decimal itemIncomeAmount = getItemIncomeAmount(tpi, __totalSellAmount, _remainSellAmount, totalIncomeAmount, _remainIncomeAmount);
                    _remainIncomeAmount = _remainIncomeAmount - itemIncomeAmount;

                    List<BasketItem> bis;
                    if (bisDict.TryGetValue(tpi.batchUid, out bis))
                    {
                        doThirdDiscountProduct(context, dcg, bis, tpi, itemDiscountAmount, itemIncomeAmount);
                    }
                }
            }
        }

        /// <summary>
        /// An income amount given on the item is used as-is; otherwise the item gets its rounded
        /// share of the total by sell amount, and the item that exhausts the sell total gets
        /// whatever income remains.
        /// </summary>
        private decimal getItemIncomeAmount(ThirdDiscountItem item, decimal totalSellAmount, decimal remainSellAmount, decimal totalIncomeAmount, decimal remainIncomeAmount)
        {
            decimal itemIncomeAmount;
            if (item.incomeAmount.HasValue)
            {
                itemIncomeAmount = item.incomeAmount.Value;
            }
            else if (remainSellAmount > 0)
            {
                itemIncomeAmount = NumberUtil.getMoneyAfterRound(totalIncomeAmount * item.sellAmount / totalSellAmount);
            }
            else
            {
                itemIncomeAmount = remainIncomeAmount;
            }
            return itemIncomeAmount;
        }

        /// <summary>
        /// Unlike income, the discount has no per-item override: always a rounded proportional
        /// share, or the remainder for the item that brings remaining sell to zero or below.
        /// </summary>
        private decimal getItemDiscountAmount(ThirdDiscountItem item, decimal totalSellAmount, decimal remainSellAmount, decimal totalDiscountAmount, decimal remainDiscountAmount)
        {
            decimal itemDiscountAmount;
            if (remainSellAmount > 0)
            {
                itemDiscountAmount = NumberUtil.getMoneyAfterRound(totalDiscountAmount * item.sellAmount / totalSellAmount);
            }
            else
            {
                itemDiscountAmount = remainDiscountAmount;
            }
            return itemDiscountAmount;
        }

        /// <summary>
        /// Collects each distinct ThirdDiscount referenced by a composite on any basket item,
        /// preserving first-seen order.
        /// </summary>
        private List<ThirdDiscount> getThirdDiscounts(DiscountContext context)
        {
            List<ThirdDiscount> useRules = new List<ThirdDiscount>();
            foreach (BasketItem basketItem in context.Basket.BasketItems)
            {
                foreach (DiscountComposite discountComposite in basketItem.DiscountComposites)
                {
                    if (discountComposite.ThirdDiscount != null && !useRules.Contains(discountComposite.ThirdDiscount))
                    {
                        useRules.Add(discountComposite.ThirdDiscount);
                    }
                }
            }
            return useRules;
        }

        /// <summary>
        /// Builds a THIRD_DISCOUNT model whose rule carries the discount's uid, user id, type and
        /// name. UseCount is at least 1: discountTimes 0 or negative gives 1, 3 gives 3.
        /// </summary>
        private DiscountCompositeGroup initDiscountCompositeGroup(ThirdDiscount thirdDiscount)
        {
            DiscountModel model = new DiscountModel(DiscountModelType.THIRD_DISCOUNT);
            model.ThirdDiscount = thirdDiscount;
            PromotionRule pr = model.PromotionRuleConfiguration.PromotionRule;
            pr.Uid = thirdDiscount.discountRuleUid;
            pr.UserId = thirdDiscount.promotionRuleUserId;
            pr.Type = thirdDiscount.discountType;
            pr.Name = thirdDiscount.discountName;
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(model);
            dcg.UseCount = thirdDiscount.discountTimes < 1 ? 1 : thirdDiscount.discountTimes;
            return dcg;
        }

        /// <summary>
        /// Consumes item.quantity from the batch group starting at its end. Whole items are taken
        /// while they are smaller than what remains; an item that fits exactly or is larger ends
        /// the walk. Example: quantity 5 against items of 2 and 4 (walked 4 first): the 4 gets a
        /// share of discount*4/5, then 1 unit is split off the 2 and receives the remaining
        /// amounts.
        /// </summary>
        private void doThirdDiscountProduct(DiscountContext context, DiscountCompositeGroup dcg, List<BasketItem> bis, ThirdDiscountItem item, decimal itemDiscountAmount, decimal itemIncomeAmount)
        {
            List<BasketItem> newBis = new List<BasketItem>();

            decimal _remainQuantity = item.quantity;
            decimal _remainDiscountAmount = itemDiscountAmount;
            decimal _remainIncomeAmount = itemIncomeAmount;
            for (int i = bis.Count - 1; i >= 0; i--)
            {
                //取出购物车中的单品类
                BasketItem bi = bis[i];
                // Whole item taken with a quantity-proportional rounded share; the shares are
                // subtracted so the final piece can absorb rounding differences.
                if (bi.Quantity < _remainQuantity)
                {
                    //购物车中的数量不够，则直接拿走，计算下一个
                    bis.RemoveAt(i);
                    newBis.Add(bi);
                    _remainQuantity -= bi.Quantity;
                    decimal d1 = NumberUtil.getMoneyAfterRound(itemDiscountAmount * bi.Quantity / item.quantity);
                    _remainDiscountAmount = _remainDiscountAmount - d1;
                    decimal d2 = NumberUtil.getMoneyAfterRound(itemIncomeAmount * bi.Quantity / item.quantity);
                    _remainIncomeAmount = _remainIncomeAmount - d2;
                    doThirdDiscountItem(dcg, bi, d1, d2);
                }
                else if (bi.Quantity == _remainQuantity)
                {
                    //取尽购物车中商品
                    bis.RemoveAt(i);
                    newBis.Add(bi);
                    doThirdDiscountItem(dcg, bi, _remainDiscountAmount, _remainIncomeAmount);
                    break;
                }
                else
                {
                    //购物车中的数量大于需要计算三方优惠的数量-拆分
                    BasketItem bi1 = bi.splitByQuantity(_remainQuantity, false);
                    context.Basket.BasketItems.Insert(context.Basket.BasketItems.IndexOf(bi), bi1);
                    newBis.Add(bi1);
                    doThirdDiscountItem(dcg, bi1, _remainDiscountAmount, _remainIncomeAmount);
                    break;
                }
            }
            //已处理的项重新插入
            foreach (BasketItem bi in newBis)
            {
                // Inserting each at index 0 puts processed items at the front of the group, so the
                // next call, which walks from the end, reaches untouched items first.
                bis.Insert(0, bi);
            }
        }

        /// <summary>
        /// Records a money-type goods discount on the item, measured against its goods total and
        /// price under the given model. Discount is the remaining percentage: origin 50 and
        /// discount 10 give (50 - 10) / 50 * 100 = 80; an origin of 0 gives 100.
        /// </summary>
        private void doThirdDiscountItem(DiscountCompositeGroup dcg, BasketItem bi, decimal discountAmount, decimal incomeAmount)
        {
            decimal originMoney = bi.getTotalMoney(dcg.DiscountModel, new Nullable<DiscountMode>(), new Nullable<SubjectType>(SubjectType.Goods));
            decimal originPrice = bi.getTotalPrice(dcg.DiscountModel, new Nullable<DiscountMode>(), new Nullable<SubjectType>(SubjectType.Goods));
            DiscountComposite dc = new DiscountComposite(dcg, bi);
            dc.CalculateType = CalculateType.Money;
            dc.DiscountType = DiscountType.THIRD_DISCOUNT;
            dc.SubjectType = new Nullable<SubjectType>(SubjectType.Goods);
            dc.Quantity = bi.Quantity;
            //单位优惠价也需四舍五入，否则合单后计算异常
            dc.DiscountPrice = NumberUtil.getPriceAfterRound(discountAmount / dc.Quantity);
            dc.Discount = originMoney == 0 ? 100 : NumberUtil.getRateAfterRound((originMoney - discountAmount) / originMoney * 100);
            dc.DiscountMoney = discountAmount;
            dc.CredentialPrice = originPrice;
            dc.CredentialMoney = originMoney;
            dc.BusiDiscountMoney = incomeAmount;
            bi.addDiscountComposite(dc);
        }

        #endregion

        /// <summary>
        /// 设置套餐商品部分优惠规则
        /// </summary>
        /// <param name="context"></param>
        private void attachAttrPackPartRules(DiscountContext context)
        {
            // Gathers distinct package uids from add-on items of normal basket items that are
            // discount-eligible, so the provider is queried once for all of them.
            List<Int64> packageUidList = new List<long>();
            foreach (BasketItem bi in context.Basket.BasketItems)
            {
                if (!(bi is NormalBasketItem))
                    continue;
                NormalBasketItem nbi = (NormalBasketItem)bi;
                foreach (AdditionalPriceItem ap in nbi.AdditionalPriceItems)
                {
                    if (ap.PackageUid > 0 && ap.EnjoyDiscount && !packageUidList.Contains(ap.PackageUid))
                    {
                        packageUidList.Add(ap.PackageUid);
                    }
                }
            }

            if (packageUidList.Count <= 0)
                return;

            List<ProductAttrPackPartRule> rules = DataProviderManager.DataProvider.getProductAttrPackPartRules(context.UserId, packageUidList);
            if (rules.Count <= 0)
                return;

            // ToDictionary throws if the provider returns two rules with the same PackageUid.
            var dict = rules.ToDictionary((i) => i.PackageUid);
            // Second pass attaches the matching rule to every eligible add-on item; items whose
            // package has no rule keep their current PartRule.
            foreach (BasketItem bi in context.Basket.BasketItems)
            {
                if (!(bi is NormalBasketItem))
                    continue;
                NormalBasketItem nbi = (NormalBasketItem)bi;
                foreach (AdditionalPriceItem ap in nbi.AdditionalPriceItems)
                {
                    ProductAttrPackPartRule rule;
                    if (ap.PackageUid > 0 && ap.EnjoyDiscount && dict.TryGetValue(ap.PackageUid, out rule))
                    {
                        ap.PartRule = rule;
                    }
                }
            }
        }

        /// <summary>
        /// 获取商品金额计算小数明细
        /// </summary>
        /// <param name="context"></param>
        private void attachMoneyRoundType(DiscountContext context)
        {
            // Static setting shared by every NumberUtil rounding call in the process; it runs
            // first in attachBeforeCalculate so all later rounding in this pass uses the user's
            // setting.
            NumberUtil.roundingType = DiscountSwitch.getMoneyRoundingType(context.UserId);
        }

        /// <summary>
        /// 设置税费率
        /// </summary>
        /// <param name="context"></param>
        private void attachTaxFeeRate(DiscountContext context)
        {
            List<BasketItem> basketItems = context.Basket.BasketItems;
            if (basketItems.Count == 0) return;
            // The first item's flag decides whether the context treats prices as tax-inclusive;
            // this only ever switches the context flag on.
            if (basketItems[0].SellPriceContainsTaxFee)
            {
                context.IsContainsTaxFee = true;
            }
            // A missing or zero context rate leaves item rates untouched; otherwise only items
            // without their own rate receive the context rate and its tax-inclusive flag.
            if (context.TaxFeeRate == null || context.TaxFeeRate.Value.CompareTo(0m) == 0) return;
            foreach (BasketItem basketItem in basketItems)
            {
                if (basketItem.TaxFeeRate == null)
                {
                    basketItem.TaxFeeRate = context.TaxFeeRate;
                    basketItem.SellPriceContainsTaxFee = context.IsContainsTaxFee;
                }
            }
        }
        public void attachPromotionCoupons(DiscountContext context)
        {
            //逐个获取选中的券规则
            List<long> promotionCouponUids = context.DiscountCredential.Coupons.Select(it => it.PromotionCouponUid).ToList();
            if (!(promotionCouponUids.Count > 0)) return;

            Dictionary<long, PromotionCoupon> promotionCouponDict = new Dictionary<long, PromotionCoupon>();

            IList<PromotionCoupon> promotionCoupons = DiscountService.Instance.getPromotionCoupons(context, promotionCouponUids);
            foreach (PromotionCoupon pc in promotionCoupons)
            {
                promotionCouponDict[pc.Uid] = pc;
            }

            foreach (Coupon coupon in context.DiscountCredential.Coupons)
            {
                PromotionCoupon pc = null;
                if (promotionCouponDict.TryGetValue(coupon.PromotionCouponUid, out pc))
                {
                    coupon.PromotionCoupon = pc;
                }
            }
        }

        /// <summary>
        /// Stable reorder of prepaid cards: cards whose rule does not enjoy customer discount come
        /// first, and ties keep their original order through the saved indexes, since List.Sort
        /// alone does not preserve order. Example: A(enjoys), B(not), C(enjoys) becomes B, A, C.
        /// </summary>
        private void attachPrepaidCards(DiscountContext context)
        {
            List<PrepaidCard> prepaidCards = context.DiscountCredential.PrepaidCards;
            if (!prepaidCards.Any()) return;
            Dictionary<PrepaidCard, int> prepaidCardIdx = new Dictionary<PrepaidCard, int>();
            for (int i = 0; i < prepaidCards.Count; i++)
            {
                PrepaidCard prepaidCard = prepaidCards[i];
                prepaidCardIdx[prepaidCard] = i;
            }

            prepaidCards.Sort((l, r) =>
            {
                int leftOrder = l.PrepaidCardRule.EnjoyCustomerDiscount ? 1 : 0;                
                int rightOrder = r.PrepaidCardRule.EnjoyCustomerDiscount ? 1 : 0;             

                int order = leftOrder - rightOrder;
                if (order != 0) return order;

                return prepaidCardIdx[l] - prepaidCardIdx[r];
            });       
            
        }

        /// <summary>
        /// 设置储值卡的规则
        /// </summary>
        /// <param name="context"></param>
        private void attachShoppingCards(DiscountContext context)
        {
            // Fetches all shopping card rules for the user on the discount date, then links each
            // card to its rule by uid.
            List<long> shoppingCardRuleUids = context.DiscountCredential.ShoppingCards.Select(it => it.ShoppingCardRuleUid).ToList();
            if (!(shoppingCardRuleUids.Count > 0)) return;

            Dictionary<long, ShoppingCardRule> shoppingCardRuleDict = new Dictionary<long, ShoppingCardRule>();

            IList<ShoppingCardRule> shoppingCardRules = DataProviderManager.DataProvider.getShoppingCardRules(context.UserId, context.DiscountDate.Date, null);
            foreach (ShoppingCardRule sr in shoppingCardRules)
            {
                shoppingCardRuleDict[sr.Uid] = sr;
            }

            IList<ShoppingCard> shoppingCards = context.DiscountCredential.ShoppingCards;
            // Walks backwards so removing a card does not shift the ones still to be visited.
            for (int i = shoppingCards.Count - 1; i >= 0; i--)
            {
                ShoppingCard shoppingCard = shoppingCards[i];
                ShoppingCardRule sr = null;
                if (shoppingCardRuleDict.TryGetValue(shoppingCard.ShoppingCardRuleUid, out sr))
                {
                    shoppingCard.ShoppingCardRule = sr;
                }
                else
                {
                    //给的数据找不到，则剔除掉（主要是由于充值为零，规则无数据，由于不建单，及前端不需要）
                    shoppingCards.Remove(shoppingCard);
                }
            }
        }

        /// <summary>
        /// Each privilege card item with a nonzero target rule uid is looked up individually; items
        /// whose rule is not found are removed from the card, the rest get the first returned rule.
        /// Uid 0 items are kept unchanged.
        /// </summary>
        private void attachCustomerPrivilegeCards(DiscountContext context)
        {
            List<CustomerPrivilegeCard> customerPrivilegeCards = context.DiscountCredential.CustomerPrivilegeCards;
            if (!(customerPrivilegeCards.Count > 0))
                return;

            for (int i = customerPrivilegeCards.Count - 1; i >= 0; i--)
            {
                CustomerPrivilegeCard card = customerPrivilegeCards[i];
                // Backwards loop keeps RemoveAt from skipping the next item.
                for (int j = card.items.Count - 1; j >= 0; j--)
                {
                    CustomerPrivilegeCardItem item = card.items[j];
                    if (item.targetRuleUid == 0)
                        continue;
                    List<PromotionRule> rules = DataProviderManager.DataProvider.getPromotionRules(context.UserId, null, item.targetRuleUid);
                    if (rules == null || rules.Count <= 0)
                    {
                        card.items.RemoveAt(j);
                    }
                    else
                    {
                        item.promotionRule = rules[0];
                    }
                }
            }
        }

        /// <summary>
        /// 设置现金券的规则
        /// </summary>
        /// <param name="context"></param>
        private void attachCashCoupons(DiscountContext context)
        {
            // Same lookup as for shopping cards, except cash coupons with no matching rule are
            // kept with their rule left as it was.
            List<long> cashCouponRuleUids = context.DiscountCredential.CashCoupons.Select(it => it.CashCouponRuleUid).ToList();
            if (!(cashCouponRuleUids.Count > 0))
                return;

            Dictionary<long, CashCouponRule> cashCouponRuleDict = new Dictionary<long, CashCouponRule>();

            IList<CashCouponRule> cashCouponRules = DataProviderManager.DataProvider.getCashCouponRules(context.UserId, context.DiscountDate.Date, null);
            foreach (CashCouponRule sr in cashCouponRules)
            {
                cashCouponRuleDict[sr.Uid] = sr;
            }

            IList<CashCoupon> cashCoupons = context.DiscountCredential.CashCoupons;
            foreach (CashCoupon cashCoupon in cashCoupons)
            {
                CashCouponRule sr = null;
                if (cashCouponRuleDict.TryGetValue(cashCoupon.CashCouponRuleUid, out sr))
                {
                    cashCoupon.CashCouponRule = sr;
                }
            }
        }

        /// <summary>
        /// 设置商品项
        /// </summary>
        /// <param name="context"></param>
        private void attachBasketItem(DiscountContext context)
        {
            // Rebuilds the basket list so each item is followed directly by the batch splits taken
            // from it; the new list replaces the old one at the end.
            List<BasketItem> basketItems = new List<BasketItem>();
            foreach (BasketItem basketItem in context.Basket.BasketItems)
            {
                if (basketItem is NormalBasketItem)
                {
                    NormalBasketItem normalBasketItem = basketItem as NormalBasketItem;
                    foreach (AdditionalPriceItem additionalPriceItem in normalBasketItem.AdditionalPriceItems)
                    {
                        // Quantity 0 means one add-on per basket unit: a basket quantity of 3
                        // gives quantity 3, unit quantity 1 and the unit price as basket price.
                        if (additionalPriceItem.Quantity == 0)
                        {
                            additionalPriceItem.Quantity = normalBasketItem.Quantity;
                            additionalPriceItem.BasketQuantity = normalBasketItem.Quantity;
                            additionalPriceItem.BasketUnitQty = 1;
                            additionalPriceItem.BasketPrice = additionalPriceItem.Price;
                        }
                        else
                        {
                            additionalPriceItem.BasketQuantity = normalBasketItem.Quantity;
                            // Otherwise the per-unit quantity is derived: add-on quantity 6 on
                            // basket quantity 3 gives unit quantity 2 and a basket price of price
                            // * 2.
                            additionalPriceItem.BasketUnitQty = NumberUtil.getQtyAfterRound(additionalPriceItem.Quantity / normalBasketItem.Quantity);
                            additionalPriceItem.BasketPrice = NumberUtil.getPriceAfterRound(additionalPriceItem.Price * additionalPriceItem.BasketUnitQty);
                        }
                    }
                }
                basketItem.initDiscounted();
                basketItems.Add(basketItem);
                List<BasketItem> batchList = attachProductBatchCosts(basketItem);
                if (batchList.Count > 0)
                {
                    basketItems.AddRange(batchList);
                }
            }
            // Later steps such as part rules and third-party discounts iterate this new list.
            context.Basket.BasketItems = basketItems;
        }

        /// <summary>
        /// 对指定批次的商品拆分
        /// </summary>
        /// <param name="basketItem"></param>
        /// <returns></returns>
        private List<BasketItem> attachProductBatchCosts(BasketItem basketItem)
        {
            // Batches are taken in order: each batch smaller than the item's current quantity is
            // split off as its own item with that batch number, and the first batch that covers
            // the quantity gives its number to the original and stops the walk.
            if (basketItem.ProductBatchCosts.Count <= 0)
            {
                return new List<BasketItem>();
            }

            List<BasketItem> batchList = new List<BasketItem>();
            foreach (ProductBatchCostVo batch in basketItem.ProductBatchCosts)
            {
                if (batch.Quantity >= basketItem.Quantity)
                {
                    basketItem.ProductBatchNo = batch.BatchNo;
                    break;
                }
                else
                {
                    BasketItem bi = basketItem.splitByQuantity(batch.Quantity, false);
                    //批次移动进分批的集合，原批次移除
                    bi.ProductBatchCosts = new List<ProductBatchCostVo>();
                    bi.ProductBatchNo = batch.BatchNo;
                    batchList.Add(bi);
                }
            }
            //原批次移除
            basketItem.ProductBatchCosts = new List<ProductBatchCostVo>();
            return batchList;
        }
    }
}
