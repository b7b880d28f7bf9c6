/*
 * Applies per-product price reductions, either a percentage or a special price, from a group of
 * product discount entries to basket lines during checkout discount calculation. The rule
 * registers itself on init, loads its groups from the data provider, and trims and orders them
 * against the basket with filterPromotionsWithBasket and sortPromotions before tryDoPromotion is
 * called per group. tryDoPromotion checks any spending threshold and sorts the lines by price. It
 * then repeats a matching pass up to the stackable count, and each applied match splits basket
 * lines, writes discount composites and may add a shopping card group. A line's quantity is
 * trimmed in turn by the group's maximum discountable quantity, shopping card balances, the coupon
 * usage limit and privilege card times and caps. Privilege card allowances live in a
 * ProductDiscountGroupContext built once per call and decremented after every applied match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.discount.handler;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl
{
    /// <summary>
    /// The class declares no fields, so all state for one calculation is passed in through the
    /// discount, result and pretreator contexts or held in the private ProductDiscountGroupContext
    /// built inside tryDoPromotion.
    /// </summary>
    public class PromotionProductDiscountRule : PromotionDSLRule
    {
        public PromotionProductDiscountRule()
        { }



        /// <summary>
        /// Adds this same instance to the shared registrator, so the object is reused for every
        /// basket the registrator dispatches to it.
        /// </summary>
        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        /// <summary>
        /// This type tags every DiscountModel the rule builds for its own groups, so composites and
        /// limit lookups can recognise this promotion kind.
        /// </summary>
        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
        }

        /// <summary>
        /// The three arguments are passed straight to the data provider, which returns the groups
        /// valid for that user, date and coupon.
        /// </summary>
        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            IList<PromotionProductDiscountGroup> promotions = DataProviderManager.DataProvider.getPromotionProductDiscounts(userId, date, promotionCouponUid);
            // Cast is a reference conversion here, so the returned list holds the very group
            // objects the provider returned, not copies.
            return promotions.Cast<PromotionRuleConfiguration>().ToList();
        }

        /// <summary>
        /// Builds the result group that carries this promotion's model, plus the other model types
        /// recorded as combined with it.
        /// </summary>
        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            // Callers that later write into the model's configuration, such as bindShoppingCard
            // and bindCustomerPrivilegeCard through doPromotion, pass true so the write lands on a
            // clone rather than on the loaded group; filterBasketItems only reads and passes
            // false.
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionProductDiscountGroup>() : promotion);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(discountModel);
            // A customer discount model is combined only when the promotion rule allows the
            // customer discount to be enjoyed as well.
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            // When the group is tied to a shopping card, manual gift and manual discount models
            // are both recorded as combined with it.
            if (promotion.isOpenShoppingCard())
            {
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.MANUAL_GIFT));
                dcg.addCombinedDiscountModel(new DiscountModel(DiscountModelType.MANUAL_DISCOUNT));
            }
            return dcg;
        }

        /// <summary>
        /// Returns true when at least one matching pass succeeded; with DoPromotion false it only
        /// probes and changes nothing beyond reasons added on failure.
        /// </summary>
        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;
            // The as-cast yields null for any configuration that is not a
            // PromotionProductDiscountGroup, and the first member access on promotion would then
            // throw, so callers must pass this rule's own group type.
            PromotionProductDiscountGroup promotion = pretreatorContext.PromotionRule as PromotionProductDiscountGroup;
            List<BasketItem> basketItems = pretreatorContext.BasketItems;
            ExpectedMatchingRuleItem expectedItem = pretreatorContext.ExpectedRuleItem;
            // Comes from the pretreator context; a value of zero, as getStackableTimes gives when
            // the required coupon is absent, skips the loop entirely and ends in the BasketItem
            // reason.
            int stackableTimes = pretreatorContext.StackableTimes;
            //check消费满足条件
            if (!CheckRequireAmount(context, result, promotion, basketItems))
            {
                // CheckRequireAmount has already recorded the MoneyRequire reason, so this exit
                // adds no BasketItem reason on top.
                return false;
            }


            //各商品对应的当前现价进行排序
            result.HandlerContext.SortCalculator.sort(basketItems, promotion.DiscountHighPriceProductFirst.GetValueOrDefault() < 1 ? BasketItemSortType.ASC : BasketItemSortType.DESC);

            // Matching below walks basketItems in the order just sorted: a null flag or one below
            // 1 sorts ascending so cheaper lines are taken first, and 1 or more sorts descending.
            ProductDiscountGroupContext promotionContext = new ProductDiscountGroupContext(context, result, promotion, expectedItem);
            // Filled once per call; the same allowance list is shared by every pass below and
            // shrinks as passes consume card times.
            initPromotionContext(promotionContext);

            bool success = false;
            // Each pass tries to match the whole group once; the loop ends at the first failed
            // pass, so with three coupons and enough lines for only two matches, two passes apply
            // and the third stops it.
            for (int i = 0; i < stackableTimes; i++)
            {
                // Each pass starts from an empty match, so quantities taken by earlier passes are
                // seen only through what splitAvailableBasketItems did to the basket lines.
                PromotionProductGroupMatch groupMatch = new PromotionProductGroupMatch(promotion, 1);
                bool match = tryMatchPromotionGroupDiscount(promotionContext, groupMatch, basketItems);
                if (match)       //匹配成功
                {
                    success = true;
                    if (pretreatorContext.DoPromotion)
                    {
                        // Splitting runs first because it repoints each select item at the
                        // split-off line, and both doPromotion and doShoppingCard then write their
                        // composites onto that line rather than onto the remainder.
                        splitAvailableBasketItems(pretreatorContext, promotionContext, groupMatch);
                        doPromotion(promotionContext, groupMatch, expectedItem);
                        doShoppingCard(context, result, groupMatch);
                    }
                    else
                    {
                        // A probe needs only one successful pass to answer, so it stops without
                        // touching the basket.
                        break;
                    }
                }
                else              //匹配失败
                {
                    break;
                }
            }
            if (!success)      //匹配失败，添加过滤原因
            {
                // Recorded only when no pass matched; a failed later pass after an earlier success
                // adds no reason.
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.BasketItem));
            }
            else if (pretreatorContext.DoPromotion && promotion.RequireAmount != decimal.Zero)
            {
                // With a threshold in force and the promotion applied, every line in basketItems
                // that does not yet carry this model also gets a composite of this promotion with
                // no reduction.
                doNormalBasketItems(context, result, promotion, basketItems);
            }
            return success;
        }

        /// <summary>
        /// Returns true when the group has no threshold or the chosen base amount reaches it, and
        /// otherwise records the MoneyRequire reason and returns false.
        /// </summary>
        private bool CheckRequireAmount(DiscountContext context, DiscountResult result, PromotionProductDiscountGroup promotion, List<BasketItem> basketItems)
        {
            // Only exactly zero disables the check; any other value, negative included, goes
            // through the amount comparison below.
            if (promotion.RequireAmount == decimal.Zero)
            {
                //无最少消费要求
                return true;
            }
            decimal totalUseAmount = decimal.Zero;
            // RequireAmountCalcType picks the base: 1 totals result.DiscountBasketItems, 2 the
            // usable original money of basketItems under this model, 3 the original money of all
            // result.DiscountBasketItems, 4 the original money of result lines picked by a
            // selection rule, and any other value, zero included, the usable money of basketItems.
            if (promotion.RequireAmountCalcType == 1)
            {
                // Types 1, 3 and 4 read the whole result basket, while type 2 and the default read
                // only the basketItems handed to tryDoPromotion.
                totalUseAmount = BasketItemUtil.totalBasketAmount(result.DiscountBasketItems);
            }
            else if (promotion.RequireAmountCalcType == 2)
            {
                //已享优惠的小票原价 算法：小票原价不算满减与折扣特价。
                totalUseAmount = BasketItemUtil.totalOriginalUsableMoney(new DiscountModel(getDiscountModelType(), promotion), DiscountMode.Enjoy_Promotion, null, basketItems);
            }
            else if (promotion.RequireAmountCalcType == 3)
            {
                //小票原价 算法：小票原价不算满减与折扣特价。
                totalUseAmount = BasketItemUtil.totalOriginalMoney(null, null, null, result.DiscountBasketItems);
            }
            else if (promotion.RequireAmountCalcType == 4)
            {
                // The selection rule is fetched from the data provider on every check; unlike
                // getPromotionProductSelectionRule it is not cached on any object.
                PromotionProductSelectionRule selectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.RequireAmountSelectionRuleUid, context.UserId);
                List<BasketItem> basketItemList = PromotionProductSelectionFilter.filter(result.DiscountBasketItems, selectionRule, promotion);
                totalUseAmount = BasketItemUtil.totalOriginalMoney(null, null, null, basketItemList);
            }
            else
            {
                //现价
                totalUseAmount = BasketItemUtil.totalUsableMoney(new DiscountModel(getDiscountModelType(), promotion), DiscountMode.Enjoy_Promotion, null, basketItems);
            }

            // Fails when the base is zero or negative, or strictly below the threshold: with
            // RequireAmount 100 a base of 99.99 fails and a base of exactly 100 passes.
            if (totalUseAmount.CompareTo(decimal.Zero) <= 0 || promotion.RequireAmount > totalUseAmount)
            {
                //只添加消费金额不足原因 即无商品时不添加原因
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.MoneyRequire));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects, for this promotion's rule, every card item the customer can draw on together
        /// with how many times it may still be used in this calculation.
        /// </summary>
        private void initPromotionContext(ProductDiscountGroupContext promotionContext)
        {
            long promotionUid = promotionContext.Promotion.PromotionRule.Uid;
            // Walks every privilege card held in the credential; cards and items that do not
            // qualify are skipped rather than treated as errors.
            foreach (CustomerPrivilegeCard card in promotionContext.Context.DiscountCredential.CustomerPrivilegeCards)
            {
                // The limits belonging to this card are gathered once and reused for both the
                // enable check and the card-wide time cap below.
                List<CustomerPrivilegeLimit> limits = promotionContext.Context.CustomerPrivilegeLimits.Where(i => i.CardUid == card.uid).ToList();
                // A card that isTicket-disabled under its limits contributes none of its items.
                if (!card.isEnableTicket(limits))
                {
                    continue;
                }
                foreach (CustomerPrivilegeCardItem cardItem in card.items)
                {
                    if (cardItem.targetRuleUid != promotionUid)
                    {
                        continue;
                    }
                    CustomerPrivilegeLimit limit = promotionContext.Context.CustomerPrivilegeLimits.Find(i => i.CardItemId == cardItem.id);
                    // Item times are further limited by the card-wide limit minus times this card
                    // already used in the result when card limits exist.
                    int enableTimes = cardItem.getEnableTimes(limit);
                    if (limits.Any())
                    {
                        // Times this card has already used are summed over the whole result,
                        // across all its items, before the card-wide cap is applied.
                        int usedTimes = promotionContext.Result.getCustomerPrivilegeCardUsedResult().Where(i => i.cardUid == card.uid).Sum(i => i.useTimes);
                        enableTimes = Math.Min(enableTimes, card.getEnableTimes(limits, usedTimes));
                    }
                    // An item is added even when enableTimes is zero or below;
                    // tryHandlePrivilegeCardItem later rejects such an item because its UseTimes
                    // is not positive.
                    promotionContext.PrivilegeCardItems.Add(new SelectPrivilegeCardItem(card, cardItem, enableTimes));
                }
            }
        }

        /// <summary>
        /// Marks lines of this promotion's basket subset that received no reduction, using a cloned
        /// composite group that is added to the result once all lines are done.
        /// </summary>
        private void doNormalBasketItems(DiscountContext context, DiscountResult result, PromotionProductDiscountGroup promotion, List<BasketItem> basketItems)
        {
            var discountCompositeGroup = initDiscountCompositeGroup(context, promotion, true);
            // The model carries MatchType 2 while credential prices are read and composites are
            // built, and is switched to 1 only before the group is stored in the result.
            discountCompositeGroup.DiscountModel.MatchType = 2;
            foreach (BasketItem basketItem in basketItems)
            {
                // Lines that hasDiscountModel reports as already carrying this model are skipped,
                // so lines discounted by doPromotion in this call do not get a second, zero
                // composite.
                if (basketItem.hasDiscountModel(discountCompositeGroup.DiscountModel))
                {
                    continue;
                }
                decimal credentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                decimal credentialMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                DiscountComposite dc = new DiscountComposite(discountCompositeGroup, basketItem);
                dc.DiscountMode = DiscountMode.Enjoy_Promotion;
                dc.CalculateType = CalculateType.Money;
                dc.DiscountType = DiscountType.NONE;
                // The composite covers the whole line quantity at Discount 100 with zero
                // reduction, so it records the credential price and money without changing what is
                // paid.
                dc.Quantity = basketItem.Quantity;
                dc.DiscountPrice = decimal.Zero;
                dc.Discount = new decimal(100);
                dc.DiscountMoney = decimal.Zero;
                dc.CredentialPrice = credentialPrice;
                dc.CredentialMoney = credentialMoney;
                basketItem.addDiscountComposite(dc);
            }
            discountCompositeGroup.DiscountModel.MatchType = 1;
            result.addDiscountCompositeGroup(discountCompositeGroup);
        }

        /// <summary>
        /// Turns each selected quantity into its own basket line and moves it to the target side,
        /// so later steps work only on the quantity actually matched.
        /// </summary>
        private void splitAvailableBasketItems(DiscountPretreatorContext pretreatorContext, ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch)
        {
            PromotionProductDiscountGroup promotion = pretreatorContext.PromotionRule as PromotionProductDiscountGroup;
            // The flag above zero selects descending order for the split, the same direction the
            // sort in tryDoPromotion uses for values of 1 and more.
            bool desc = promotion.DiscountHighPriceProductFirst.GetValueOrDefault() > 0;
            foreach (PromotionProductMatch match in groupMatch.Items)
            {
                //有可能需要拆分 重新获取选中的记录及基础数据 将未全部选中的进行拆分
                foreach (SelectBasketItem basketItemSelect in match.SelectBasketItems.getDatas())
                {
                    //拆分session中的basketTtem为两个条
                    BasketItem basketItem = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItemSelect.BasketItem, basketItemSelect.UseQuantity, desc);
                    // A new item means the line was split; the remainder keeps the unused quantity.
                    // Card times already taken are deducted either way.
                    if (basketItem != basketItemSelect.BasketItem)
                    {
                        // Example: a line with UsableQuantity 5 of which 2 were selected keeps 3
                        // usable on the original and the new line gets exactly 2.
                        basketItemSelect.BasketItem.UsableQuantity -= basketItemSelect.UseQuantity;
                        basketItem.UsableQuantity = basketItemSelect.UseQuantity;
                    }
                    // 已选中的数量用了完毕了 更新会员卡可使用的份数
                    promotionContext.subUsePrivilegeCard(basketItemSelect.SelectPrivilegeCards);
                    // From here on the select item points at the line that holds the matched
                    // quantity, which is the line doPromotion and doShoppingCard write to.
                    basketItemSelect.BasketItem = basketItem;
                    //将商品转移到目标小票项中
                    pretreatorContext.moveToTrg(basketItem);
                }
            }
        }

        /// <summary>
        /// Gives how many matching passes tryDoPromotion may make: one when no coupon is required,
        /// and the coupon count otherwise.
        /// </summary>
        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionProductDiscountGroup productDiscount = (PromotionProductDiscountGroup)item;

            int stackableTimes = 1;
            //优惠券
            if (productDiscount.isOpenPromotionCoupon())
            {
                // Counts the credential's coupons of this group's coupon uid; three such coupons
                // allow up to three passes.
                int couponSize = context.DiscountCredential.getCouponSize(productDiscount.PromotionCoupon.Uid);
                if (couponSize > 0)
                {
                    stackableTimes = couponSize;
                }
                else
                {
                    // Without a matching coupon the group gets zero passes, which makes
                    // tryDoPromotion fail and record the BasketItem reason.
                    stackableTimes = 0;
                }
            }
            return stackableTimes;
        }

        /// <summary>
        /// Tries each product entry of the group in its sorted order and collects every entry that
        /// matched at least one line into groupMatch; succeeds when any entry matched.
        /// </summary>
        private bool tryMatchPromotionGroupDiscount(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, List<BasketItem> availableBasketItems)
        {
            PromotionProductDiscountGroup promotionGroup = groupMatch.Promotion;
            bool success = false;
            foreach (PromotionProductDiscount promotion in promotionGroup.PromotionProductDiscounts)
            {
                // The entry's eligible lines are filtered from the lines passed in, keeping their
                // sorted order.
                List<BasketItem> promotionAvailableBasketItems = getPromotionAvailableBasketItems(promotionContext.Context, promotionGroup, promotion, availableBasketItems);
                // Entries whose lines have no quantity left after what groupMatch already holds
                // are skipped without building a match.
                if (!hasAvailableBasketItem(groupMatch,null, promotionAvailableBasketItems))
                {
                    continue;
                }
                PromotionProductMatch match = new PromotionProductMatch(promotion);
                if (tryMatchPromotionDiscount(promotionContext, groupMatch, match, promotionAvailableBasketItems))
                {
                    // A match is only added after it holds at least one select item, which
                    // bindShoppingCard and bindCustomerPrivilegeCard rely on when they read the
                    // first item.
                    groupMatch.Items.Add(match);
                    success = true;
                    // Once the group's quantity cap or coupon limit is reached no further entries
                    // are tried, though the entries already matched stay in groupMatch.
                    if (hasOverMaxQuantity(groupMatch, null))
                    {
                        break;
                    }
                    if (hasOverMaxDiscountMoney(promotionContext.Result, groupMatch, null))
                    {
                        break;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Reports whether the coupon usage limit is used up by earlier result groups of this rule,
        /// the group match so far and, when given, the match in progress.
        /// </summary>
        private bool hasOverMaxDiscountMoney(DiscountResult result, PromotionProductGroupMatch groupMatch, PromotionProductMatch match)
        {
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            PromotionCoupon coupon = group.PromotionCoupon;
            if (!coupon.isOpenUsageLimitAmount())
            {
                return false;
            }
            // Reads the money of result groups sharing this promotion rule uid, so earlier passes
            // of the same rule count against the limit.
            decimal usedDiscountMoney = getUsedPromotionDiscountMoney(result, group);
            usedDiscountMoney += groupMatch.getTotalDiscountMoney();
            if (match != null)
            {
                usedDiscountMoney += match.getTotalDiscountMoney();
            }
            // The limit counts as reached when it is at or below the used amount: limit 50 with 30
            // used earlier, 15 in the group and 5 in the match gives 50 and stops matching.
            return coupon.UsageLimitAmount.Value.CompareTo(usedDiscountMoney) <= 0;
        }

        /// <summary>
        /// Reports whether the group's maximum discountable quantity is used up; a group without a
        /// maximum never reaches it.
        /// </summary>
        private bool hasOverMaxQuantity(PromotionProductGroupMatch groupMatch, PromotionProductMatch match)
        {
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            if (!group.MaxDiscountableQuantity.HasValue)
            {
                return false;
            }
            decimal quantity = groupMatch.getTotalUseQuantity();
            if (match != null)
            {
                quantity += match.getTotalUseQuantity();
            }
            // Example: maximum 3, group match already using 2 and current match using 1 gives 3,
            // which counts as reached.
            return group.MaxDiscountableQuantity.Value.CompareTo(quantity) <= 0;
        }

        /// <summary>
        /// True as soon as one line still has a positive quantity after subtracting what the group
        /// match and, when given, the current match already took.
        /// </summary>
        private bool hasAvailableBasketItem(PromotionProductGroupMatch groupMatch, PromotionProductMatch match, IList<BasketItem> availableBasketItems)
        {
            foreach (BasketItem basketItem in availableBasketItems)
            {
                decimal quantity = getAvailableQuantity(groupMatch,match, basketItem);
                if (decimal.Zero.CompareTo(quantity) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: a line with UsableQuantity 4 of which the group took 1 and the current match 2
        /// leaves 1; the result can be zero or negative and callers treat that as nothing left.
        /// </summary>
        private decimal getAvailableQuantity(PromotionProductGroupMatch groupMatch, PromotionProductMatch match, BasketItem basketItem)
        {
            decimal quantity = basketItem.UsableQuantity;
            quantity -= groupMatch.getUseQuantity(basketItem);
            if (match != null)
            {
                quantity -= match.getUseQuantity(basketItem);
            }
            return quantity;
        }

        //会员卡次数(没设置次数限制不用处理)：从总次数中分配
        private bool tryHandlePrivilegeCardItem(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem sbi)
        {
            // Only promotions whose rule is a privilege card rule need card times; for all others
            // every line passes this step unchanged.
            PromotionProductDiscountGroup promotionGroup = groupMatch.Promotion;
            if (!promotionGroup.PromotionRule.isPrivilegeCard())
            {
                return true;
            }

            SelectPrivilegeCardItem tmpSelectCard = null;
            SelectPrivilegeCardItem matchSelectCard = null;
            // The scan keeps the last general item, one with selection rule uid 0, as a fallback,
            // and takes an item whose selection rule uid equals the entry's, stopping at the first
            // such item that still has times.
            foreach (SelectPrivilegeCardItem item in promotionContext.PrivilegeCardItems)
            {

                CustomerPrivilegeCardItem cardItem = item.CardItem;
                // A general item never ends the scan, so a specific item later in the list can
                // still replace it.
                if (cardItem.promotionProductSelectionRuleUid == 0)
                {
                    tmpSelectCard = item;
                    continue;
                }
                // A specific item with no times left is still kept as the choice unless a later
                // specific item replaces it.
                if (cardItem.promotionProductSelectionRuleUid == match.Promotion.PromotionProductSelectionRuleUid)
                {
                    matchSelectCard = item;
                    if (item.UseTimes > 0)
                    {
                        break;
                    }
                }
            }
            // The general item is used only when no specific item matched at all; a specific item
            // with no times left therefore wins over the general one and the line is rejected
            // below.
            if (matchSelectCard == null && tmpSelectCard != null)
            {
                matchSelectCard = tmpSelectCard;
            }
            // No usable card item means the line cannot take this promotion, so the caller skips
            // it.
            if (matchSelectCard == null || matchSelectCard.UseTimes <= 0)
            {
                return false;
            }
            CustomerPrivilegeCardItem privilegeCardItem = matchSelectCard.CardItem;
            // Times already assigned to this card item in the group match and the current match
            // are subtracted; UseTimes 5 with 4 already assigned leaves 1.
            int availableTimes = matchSelectCard.UseTimes - groupMatch.getUseTimesInPrivilegeCardItem(privilegeCardItem) - match.getUseTimesInPrivilegeCardItem(privilegeCardItem);
            // Each unit uses one time, so a selection of 3 units with 1 time left is cut to 1
            // unit, while 0.5 units with 2 times left stays 0.5.
            decimal qty = Math.Min(sbi.UseQuantity, availableTimes);
            if (qty <= decimal.Zero)
            {
                return false;
            }
            return setPrivilegeUseInfo(promotionContext.Result, matchSelectCard, groupMatch, match, sbi, qty);
        }

        /// <summary>
        /// Applies the card's maximum discount amount, when set, to trim the quantity, then records
        /// the card item usage and the final quantity on the select item.
        /// </summary>
        private bool setPrivilegeUseInfo(DiscountResult result, SelectPrivilegeCardItem selectCardItem, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem sbi, decimal qty)
        {
            if (selectCardItem.Card.maxDiscountAmount.HasValue) //设置了会员卡优惠最高金额
            {
                // The remaining cap counts money already discounted under the card's rule uid in
                // the result plus the reduction in the group match and current match; cap 40 with
                // 15 used leaves 25.
                decimal availableMaxDiscountAmount = selectCardItem.Card.maxDiscountAmount.GetValueOrDefault() - getPrivilegeCardDiscountAmount(result, selectCardItem.Card, groupMatch, match);
                if (availableMaxDiscountAmount <= decimal.Zero)
                {
                    return false;
                }

                decimal credentialPrice;
                decimal discountPrice;
                getCredentialAndDiscountPrice(groupMatch, match, sbi, out credentialPrice, out discountPrice);

                if (discountPrice == decimal.Zero)
                {
                    return false;
                }

                // The unit count is rounded up, so 25 remaining at 10 per unit gives 3 units and
                // the last unit may pass the cap; composite building then limits the money against
                // the card cap again.
                decimal newQty = NumberUtil.ceiling(availableMaxDiscountAmount / discountPrice, 0);
                qty = Math.Min(qty, newQty);
                if (qty <= decimal.Zero)
                {
                    return false;
                }

                sbi.CredentialMoney = NumberUtil.getMoneyAfterRound(credentialPrice * qty);
                sbi.DiscountMoney = NumberUtil.getMoneyAfterRound(discountPrice * qty);
            }
            // decimal.ToInt32 truncates toward zero, so a fractional quantity of 2.5 records 2
            // card times and 0.5 records none.
            sbi.addUsePrivilegeCard(selectCardItem.CardItem, decimal.ToInt32(qty));
            sbi.UseQuantity = qty;

            return true;
        }

        /// <summary>
        /// Builds the current entry's match line by line, passing each line through the quantity
        /// cap, shopping card, coupon limit and card steps in that order, and stops once a
        /// group-wide cap is reached.
        /// </summary>
        private bool tryMatchPromotionDiscount(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, IList<BasketItem> basketItems)
        {
            bool success = false;
            foreach (BasketItem basketItem in basketItems)
            {
                // Quantity still free on this line once the group match and the current match are
                // subtracted.
                decimal quantity = getAvailableQuantity(groupMatch,match, basketItem);
                if (decimal.Zero.CompareTo(quantity) >= 0)
                {
                    continue;
                }
                SelectBasketItem sbi = new SelectBasketItem(basketItem, quantity);
                // The order matters: each later step starts from the UseQuantity left by the
                // earlier ones, so the shopping card and coupon steps only price the quantity the
                // cap allows.
                if (!trySetUseQuantityByMaxQuantity(promotionContext.Result, groupMatch, match, sbi))
                {
                    continue;
                }
                if (!tryHandleShoppingCard(promotionContext, groupMatch, match, sbi))
                {
                    continue;
                }
                if (!handleUsageLimitAmount(promotionContext.Result, groupMatch, match, sbi))
                {
                    continue;

                }
                if (!tryHandlePrivilegeCardItem(promotionContext, groupMatch, match, sbi))
                {
                    continue;
                }
                // Added only after all four steps accepted it, with whatever reduced quantity and
                // money they left on the select item.
                match.addSelectBasketItem(sbi);
                success = true;
                // The same checks as in tryMatchPromotionGroupDiscount, here counting the current
                // match, so no further lines are taken once a cap is met.
                if (hasOverMaxQuantity(groupMatch, match))
                {
                    break;
                }
                if (hasOverMaxDiscountMoney(promotionContext.Result, groupMatch, match))
                {
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Cuts the selected quantity so the coupon's usage limit covers it, and stores credential
        /// and discount money for the kept quantity.
        /// </summary>
        private bool handleUsageLimitAmount(DiscountResult result, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem basketItemSelect)
        {
            // 验证使用使用优惠券的限额
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            PromotionCoupon coupon = group.PromotionCoupon;
            if (!coupon.isOpenUsageLimitAmount())
            {
                return true;
            }
            // Combines what the result reports for this promotion with the money of the group
            // match and the current match.
            decimal usedDiscountMoney = getPromotionDiscountAmount(result, groupMatch, match);

            decimal? enableDiscountMoney = coupon.UsageLimitAmount - usedDiscountMoney;

            if (enableDiscountMoney <= decimal.Zero)
            {
                return false;
            }
            decimal credentialPrice;
            decimal discountPrice;

            getCredentialAndDiscountPrice(groupMatch, match, basketItemSelect, out credentialPrice, out discountPrice);
            if (discountPrice == decimal.Zero)
            {
                return false;
            }

            int decimalDigit = NumberUtil.getDecimalDigit(basketItemSelect.UseQuantity);
            // The unit count is rounded up at the decimal places of the selected quantity: 12 left
            // at 5 per unit gives 3 units, so a selection of 4 drops to 3 while a selection of 3
            // stays.
            decimal qty = NumberUtil.ceiling(enableDiscountMoney / discountPrice, decimalDigit);
            // A negative discount price makes the quotient negative, and its magnitude is used as
            // the unit count.
            if (qty < decimal.Zero)
            {
                qty = new decimal(-1) * qty;
            }
            if (qty < basketItemSelect.UseQuantity)
            {
                basketItemSelect.UseQuantity = qty;
            }
            if (basketItemSelect.UseQuantity <= decimal.Zero)
            {
                return false;
            }

            // These amounts are the full reduction for the kept quantity before any clamping; in
            // the example 3 units at 5 give 15 even though only 12 of the limit remained.
            basketItemSelect.CredentialMoney = NumberUtil.getMoneyAfterRound(credentialPrice * basketItemSelect.UseQuantity);
            basketItemSelect.DiscountMoney = NumberUtil.getMoneyAfterRound(discountPrice * basketItemSelect.UseQuantity);

            return true;
        }
        //会员卡在已经匹配中的商品的折扣金额
        private decimal getPrivilegeCardDiscountAmount(DiscountResult result, CustomerPrivilegeCard card, PromotionProductGroupMatch groupMatch, PromotionProductMatch match)
        {
            // Card money already used is looked up by the card's rule uid, so every card sharing
            // that rule counts toward the same figure.
            decimal usedDiscountMoney = result.getPrivilegeCardDiscountMoney(card.cardRuleUid);
            usedDiscountMoney += groupMatch.getTotalDiscountMoney();
            usedDiscountMoney += match.getTotalDiscountMoney();
            return usedDiscountMoney;
        }
        //优惠券/会员卡在已经匹配中的商品的折扣金额
        private decimal getPromotionDiscountAmount(DiscountResult result, PromotionProductGroupMatch groupMatch, PromotionProductMatch match)
        {
            // The result's own count for this promotion is used here, while getEnableDiscountMoney
            // sums result groups by rule uid through getUsedPromotionDiscountMoney.
            decimal usedDiscountMoney = result.getUsedPromotionDiscountMoney(groupMatch.Promotion);
            usedDiscountMoney += groupMatch.getTotalDiscountMoney();
            usedDiscountMoney += match.getTotalDiscountMoney();
            return usedDiscountMoney;
        }
        //根据折扣是特价还是折价计算价格
        private void getCredentialAndDiscountPrice(PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem basketItemSelect, out decimal credentialPrice, out decimal discountPrice)
        {
            // Gives the per-unit credential price and per-unit reduction for a select item, by
            // percentage or by special price depending on the entry's discount type.
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            DiscountModel dm = new DiscountModel(getDiscountModelType(), group);
            BasketItem basketItem = basketItemSelect.BasketItem;
            PromotionProductDiscount productDiscount = match.Promotion;
            // A null type or type 1 is a percentage: price 20 at Discount 80 gives a credential
            // price of 20 and a reduction of 20 minus 16, that is 4.
            if (productDiscount.DiscountType == null || productDiscount.DiscountType == 1)
            {
                credentialPrice = basketItem.getTotalPrice(dm, DiscountMode.Enjoy_Promotion);
                discountPrice = credentialPrice - NumberUtil.getPriceAfterRound(credentialPrice * productDiscount.Discount / 100);
            }
            else
            {
                decimal totalPrice = basketItem.getTotalPrice(dm, null, SubjectType.Goods);
                decimal originalPrice = basketItem.getTotalOriginalPrice(dm, null, SubjectType.Goods);
                // For a special price the rate is the special price as a share of the goods
                // original price, so original 50 with special 40 gives rate 80; a zero original
                // price gives rate 100.
                decimal discount = originalPrice.CompareTo(decimal.Zero) != 0 ? NumberUtil.getRateAfterRound(productDiscount.DiscountPrice / originalPrice * 100) : 100;
                decimal price;
                // A line that already carries any discount model keeps the rate and applies it to
                // its current goods price; otherwise the goods price drops straight to the special
                // price, so 50 becomes 40 and the reduction is 10.
                if (basketItem.hasAnyDiscountModel())
                {
                    price = totalPrice - NumberUtil.getPriceAfterRound(totalPrice * discount / 100);
                }
                else
                {
                    price = totalPrice - productDiscount.DiscountPrice.GetValueOrDefault();
                }
                // The other-subject part is reduced by the same rate: 5 at rate 80 gives a
                // reduction of 1, so the example ends with credential 55 and reduction 11.
                decimal otherTotalPrice = basketItem.getTotalPrice(dm, DiscountMode.Enjoy_Promotion, SubjectType.Others);
                decimal otherPrice = otherTotalPrice - NumberUtil.getPriceAfterRound(otherTotalPrice * discount / 100);
                credentialPrice = totalPrice + otherTotalPrice;
                discountPrice = price + otherPrice;
            }
        }

        /// <summary>
        /// For groups tied to a shopping card, trims the selected quantity to what the customer's
        /// cards of that rule can pay for, and records the money taken from each card on the select
        /// item.
        /// </summary>
        private bool tryHandleShoppingCard(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem basketItemSelect)
        {
            // 计算使用礼券额度
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            // A group whose shopping card rule uid is zero or below needs no card and passes this
            // step unchanged.
            if (!(group.ShoppingCardRule.Uid > 0))
            {
                return true;
            }
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), group);
            PromotionProductDiscount productDiscount = match.Promotion;
            decimal discountPrice;
            discountPrice = decimal.Zero;
            // For a percentage, the per-unit amount to be paid by card is the discounted promotion
            // part plus the part outside the promotion: 20 at 80 gives 16, plus 5 outside gives
            // 21.
            if (productDiscount.DiscountType == null || productDiscount.DiscountType == 1)
            {
                decimal totalPrice = basketItemSelect.BasketItem.getTotalPrice(discountModel, DiscountMode.Enjoy_Promotion);
                decimal totalPrice2 = basketItemSelect.BasketItem.getTotalPrice(discountModel, DiscountMode.No_Enjoy_Promotion);
                discountPrice = NumberUtil.getPriceAfterRound(totalPrice * productDiscount.Discount / 100) + totalPrice2;
            }
            else
            {
                // For a special price it starts from the special price itself, then adds the
                // other-subject part at the same rate when there is one and the part outside the
                // promotion.
                discountPrice = discountPrice + productDiscount.DiscountPrice.GetValueOrDefault();
                decimal originalPrice = basketItemSelect.BasketItem.getTotalOriginalPrice(discountModel,null,SubjectType.Goods);
                decimal discount = originalPrice.CompareTo(decimal.Zero) != 0 ? NumberUtil.getRateAfterRound(productDiscount.DiscountPrice / originalPrice * 100) : 100;
                decimal otherTotalPrice = basketItemSelect.BasketItem.getTotalPrice(discountModel, DiscountMode.Enjoy_Promotion,SubjectType.Others);
                if (otherTotalPrice.CompareTo(decimal.Zero) > 0)
                {
                    decimal otherPrice = NumberUtil.getPriceAfterRound(otherTotalPrice * discount / 100);
                    discountPrice += otherPrice;
                }
                discountPrice += basketItemSelect.BasketItem.getTotalPrice(discountModel, DiscountMode.No_Enjoy_Promotion);
            }
            // needQuantity and needMoney track what is still unpaid as cards are consumed: 21 per
            // unit for 3 units needs 63.
            decimal needQuantity = basketItemSelect.UseQuantity;
            decimal needPrice = discountPrice;
            decimal needMoney = NumberUtil.getMoneyAfterRound(needPrice * needQuantity);

            // Every card in the credential with the group's rule uid is tried in credential order,
            // so one selection may draw on several cards.
            foreach (ShoppingCard shoppingCard in promotionContext.Result.DiscountContext.DiscountCredential.ShoppingCards)
            {
                if (group.ShoppingCardRule.Uid != shoppingCard.ShoppingCardRuleUid)
                {
                    continue;
                }
                // The remaining balance excludes amounts already held for unpaid use in the
                // result, the group match and the current match.
                decimal usableStrickMoney = getShoppingCardRemainBalance(promotionContext.Result, shoppingCard, groupMatch, match);
                if (usableStrickMoney.CompareTo(decimal.Zero) <= 0) //如果该记录没有可用额度
                {
                    continue;
                }
                decimal tempUseStrickMoney = needMoney;
                decimal tempQuantity = needQuantity;

                // When the line may be split, a card pays for as many whole precision units as its
                // balance covers: with 45 left and 21 per unit it takes 2 units and 42.
                if (basketItemSelect.BasketItem.DisableMergeAndSplit == 0)
                {
                    if (usableStrickMoney.CompareTo(needMoney) < 0)         //可用额度小于实际所需额度 则更新使用额度为可用额度
                    {
                        tempUseStrickMoney = usableStrickMoney;
                    }
                    // If the balance cannot pay even one precision unit this card is skipped and
                    // the next one is tried.
                    tempQuantity = getShoppingCardUseQuantity(tempUseStrickMoney, needPrice, needQuantity);
                    if (tempQuantity <= decimal.Zero)
                    {
                        continue;
                    }
                    tempUseStrickMoney = NumberUtil.getMoneyAfterRound(needPrice * tempQuantity);
                }
                else
                {
                    // A line that may not be split is taken only by a card that covers all
                    // remaining money at once.
                    if (usableStrickMoney.CompareTo(tempUseStrickMoney) < 0)   //可用额度小于实际所需额度 则跳过本条记录 不允许拆分的会员卡使用要求礼券可用额度必须大于等于所需额度
                    {
                        continue;
                    }
                }


                // Continuing the example, 1 unit and 21 remain after the first card, and a second
                // card with 30 left pays them and ends the loop.
                needQuantity -= tempQuantity;
                basketItemSelect.addUseShoppingCard(shoppingCard, tempUseStrickMoney);
                needMoney -= tempUseStrickMoney;
                if (needMoney.CompareTo(decimal.Zero) <= 0)    //如果所需额度为<=0
                {
                    break;
                }
            }
            // Quantity no card could pay for is dropped; if no matching card paid anything the
            // quantity becomes zero and the line is rejected.
            basketItemSelect.UseQuantity = basketItemSelect.UseQuantity - needQuantity;
            return decimal.Zero.CompareTo(basketItemSelect.UseQuantity) != 0;
        }

        /**
         * 计算在任何精度下(1、0.1、0.01、0.001...)单价与需要金额相对而言的最大购买数量，6个计算点
         * 1、精度一分的情况       ||度量刚好够买N * 精度单数
         * 2、精度一分向上的情况   ||度量值已经不够购买N * 精度单数，但是有多余，那么取比N大1的
         * 3、精度一分向下的情况   ||度量值刚刚好不能购买N * 精度单数 ，那么取N
         */
        private decimal getShoppingCardUseQuantity(decimal? needMoney, decimal? needPrice, decimal? needQuantity)
        {
            // A free unit needs no card money, so one unit is returned regardless of the requested
            // amounts.
            if ((needPrice??0).CompareTo(decimal.Zero) == 0)
            {
                return decimal.One;
            }
            // The decimal places of the requested quantity set the step: a quantity of 2.5 gives
            // one place and a step of 0.1.
            int decimalDigit = NumberUtil.getDecimalDigit(needQuantity);
            decimal preUnitPrice = decimal.Round((needMoney/needPrice).GetValueOrDefault(), decimalDigit,MidpointRounding.AwayFromZero);
            // Example: 10 money at a unit price of 3 gives 3.333, rounded to 3.3; 3.4 would cost
            // 10.2 and fail, 3.3 costs 9.9 and is returned.
            decimal precision = decimalDigit == 0 ? decimal.One : (decimal)Math.Pow(10, -decimalDigit);

            // Candidates are tried from one step above the rounded quotient downward, and the
            // first whose rounded cost fits is returned; zero means no candidate fits.
            decimal r1 = preUnitPrice + precision;
            if (r1.CompareTo(decimal.Zero) > 0 && NumberUtil.getMoneyAfterRound(needPrice*(preUnitPrice+precision)).CompareTo(needMoney)<=0) //在增加精度下，依然不会超出需要的金额
            {
                return (preUnitPrice + precision);
            }

            if (preUnitPrice.CompareTo(decimal.Zero) > 0 && NumberUtil.getMoneyAfterRound(needPrice * preUnitPrice).CompareTo(needMoney)<=0) //在不增加精度的情况下刚好够
            {
                return preUnitPrice;
            }

            if ((preUnitPrice-precision).CompareTo(decimal.Zero) > 0 && NumberUtil.getMoneyAfterRound(needPrice * (preUnitPrice - precision)).CompareTo(needMoney)<=0) //在不增加精度的情况下不够购买1单位 则减去精度一单位
            {
                return (preUnitPrice - precision);
            }
            return decimal.Zero;
        }

        //获取该折扣记录上的礼券可用额度 扣除本身正在匹配中的额度 扣除当前已匹配中的额度
        private decimal getShoppingCardRemainBalance(DiscountResult result, ShoppingCard shoppingCard, PromotionProductGroupMatch groupMatch, PromotionProductMatch match)
        {
            // Example: balance 100 with 30 held in the result, 20 in the group match and 10 in the
            // current match leaves 40; a null balance counts as zero.
            decimal usedBalance = result.getShoppingCardUnpayUseMoney(shoppingCard);
            usedBalance += match.getUseMoneyInShoppingCard(shoppingCard);
            usedBalance += groupMatch.getUseMoneyInShoppingCard(shoppingCard);
            return (shoppingCard.Balance.GetValueOrDefault() - usedBalance);
        }

        private bool trySetUseQuantityByMaxQuantity(DiscountResult result, PromotionProductGroupMatch groupMatch, PromotionProductMatch match, SelectBasketItem basketItemSelect)
        {
            // Only trims the quantity and always returns true, so this step never rejects a line
            // on its own.
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            if (group.MaxDiscountableQuantity.HasValue)
            {
                // Example: maximum 5 with 2 used by the group match and 1 by the current match
                // leaves 2, so a selection of 4 becomes 2.
                decimal availableQuantity = group.MaxDiscountableQuantity.GetValueOrDefault() - groupMatch.getTotalUseQuantity() - match.getTotalUseQuantity();
                if (availableQuantity.CompareTo(basketItemSelect.UseQuantity) < 0)
                {
                    basketItemSelect.UseQuantity = availableQuantity;
                }
            }
            return true;
        }

        private void doPromotion(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, ExpectedMatchingRuleItem expectedItem)
        {
            // Writes the composites for one successful pass into a cloned composite group and adds
            // that group to the result.
            DiscountContext context = promotionContext.Context;
            DiscountResult result = promotionContext.Result;
            PromotionProductDiscountGroup group = groupMatch.Promotion;
            // A clone, because the card binding below writes rule uids into the group's
            // configuration.
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, group, true);
            discountCompositeGroup.addUseCount(groupMatch.UseCount);
            if (expectedItem != null)
            {
                discountCompositeGroup.addExpectedRuleItem(new ExpectedMatchedRuleItem(expectedItem, groupMatch.UseCount));
            }
            // The card bindings are read from the first select item of the first match only.
            bindShoppingCard(promotionContext, groupMatch, discountCompositeGroup);
            bindCustomerPrivilegeCard(promotionContext, groupMatch, discountCompositeGroup);
            foreach (PromotionProductMatch match in groupMatch.Items)
            {
                PromotionProductDiscount productDiscount = match.Promotion;

                foreach (SelectBasketItem basketItemSelect in match.SelectBasketItems.getDatas())
                {
                    // Each select item is priced by its entry's type, with a null type treated as
                    // a percentage as in getCredentialAndDiscountPrice.
                    if (productDiscount.DiscountType == null || productDiscount.DiscountType == 1)
                    {
                        addPromotionDiscountByDiscount(result, productDiscount, discountCompositeGroup, basketItemSelect);
                    }
                    else
                    {
                        addPromotionDiscountBySpecialPrice(result, productDiscount, discountCompositeGroup, basketItemSelect);
                    }
                }
            }
            // The group joins the result only after all its composites exist, so limit sums that
            // add result groups to this group's own total do not count it twice.
            result.addDiscountCompositeGroup(discountCompositeGroup);
        }

        //折扣绑定礼券规则Uid
        private void bindShoppingCard(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, DiscountCompositeGroup dcg)
        {
            // A successful pass always has at least one match with at least one select item, so
            // these indexes are present when called from doPromotion.
            SelectBasketItem sbi = groupMatch.Items[0].SelectBasketItems.getDatas()[0];
            if (sbi.SelectShoppingCards.Count <= 0)
            {
                return;
            }
            // Writes the card rule uid onto the cloned configuration so the stored group records
            // which shopping card rule paid.
            dcg.DiscountModel.PromotionRuleConfiguration.ShoppingCardRule.Uid = sbi.SelectShoppingCards.FirstOrDefault().Key.ShoppingCardRuleUid;

        }
        //折扣绑定会员卡规则Uid
        private void bindCustomerPrivilegeCard(ProductDiscountGroupContext promotionContext, PromotionProductGroupMatch groupMatch, DiscountCompositeGroup dcg)
        {
            // Same first-item lookup as bindShoppingCard, here for the privilege card item.
            SelectBasketItem sbi = groupMatch.Items[0].SelectBasketItems.getDatas()[0];
            if (sbi.SelectPrivilegeCards.Count <= 0)
            {
                return;
            }

            CustomerPrivilegeCardItem privilegeCardItem = sbi.SelectPrivilegeCards.FirstOrDefault().Key;
            // The card is resolved from the credential by uid; its rule uid is written only when
            // found, while the card uid is written in every case.
            CustomerPrivilegeCard card = promotionContext.Context.DiscountCredential.getCustomerPrivilegeCard(privilegeCardItem.cardUid);
            if (card != null)
            {
                dcg.DiscountModel.PromotionRuleConfiguration.CustomerPrivilegeRule.CardRuleUid = card.cardRuleUid;
            }
            dcg.DiscountModel.PromotionRuleConfiguration.CustomerPrivilegeRule.CardUid = privilegeCardItem.cardUid;
        }

        /// <summary>
        /// Adds a separate shopping card composite group whenever card money was used in this pass
        /// and the per-user switch allows it.
        /// </summary>
        private void doShoppingCard(DiscountContext context, DiscountResult result, PromotionProductGroupMatch groupMatch)
        {
            // 不支持优惠券优惠后余额支付
            if (groupMatch.getTotalUseMoneyInShoppingCard() <= decimal.Zero || !DiscountSwitch.shoppingCardUnsuperPromotion(context.UserId))
            {
                return;
            }
            // The shopping card model carries no promotion configuration, and the group is counted
            // as used once per pass.
            DiscountModel dm = new DiscountModel(DiscountModelType.SHOPPING_CARD);
            DiscountCompositeGroup dcg = new DiscountCompositeGroup(dm);
            dcg.addUseCount(1);
            foreach (PromotionProductMatch match in groupMatch.Items)
            {
                foreach (SelectBasketItem sbi in match.SelectBasketItems.getDatas())
                {
                    BasketItem basketItem = sbi.BasketItem;
                    decimal credentialPrice = basketItem.getTotalPrice(dm, DiscountMode.Enjoy_Promotion);
                    decimal credentialMoney = basketItem.getTotalMoney(dm, DiscountMode.Enjoy_Promotion);
                    DiscountComposite dc = new DiscountComposite(dcg, basketItem);
                    dc.DiscountMode = DiscountMode.Enjoy_Promotion;
                    dc.CalculateType = CalculateType.Discount;
                    dc.DiscountType = DiscountType.NONE;
                    // Each composite covers the whole line at Discount 100 with zero reduction,
                    // recording only the credential price and money under the shopping card model.
                    dc.Quantity = basketItem.Quantity;
                    dc.Discount = new decimal(100);
                    dc.DiscountPrice = decimal.Zero;
                    dc.DiscountMoney = decimal.Zero;
                    dc.CredentialPrice = credentialPrice;
                    dc.CredentialMoney = credentialMoney;
                    basketItem.addDiscountComposite(dc);
                }
            }
            result.addDiscountCompositeGroup(dcg);
        }

        /// <summary>
        /// Builds the goods composite and, when there is other-subject money, an additional
        /// composite at the same rate, clamps both to the coupon limit and then the card cap, and
        /// adds them to the line.
        /// </summary>
        private void addPromotionDiscountBySpecialPrice(DiscountResult result, PromotionProductDiscount promotion, DiscountCompositeGroup discountCompositeGroup, SelectBasketItem sbi)
        {
            DiscountComposite sellDc = getSellDiscountBySpecialPrice(promotion, discountCompositeGroup,sbi);
            // The additional composite reuses the goods composite's rate so both parts of the line
            // are reduced by the same proportion.
            DiscountComposite additionalDc = getAdditionDiscountBySpecialPrice(discountCompositeGroup, sbi, sellDc.Discount);
            // The coupon clamp runs first, so the card clamp sees the reductions already cut by
            // the coupon limit.
            handleUsageCouponLimitAmountBySpecialPrice(result, discountCompositeGroup, sellDc, additionalDc, sbi.BasketItem);
            handleUsagePrivilegeLimitAmountBySpecialPrice(result, discountCompositeGroup, sellDc, additionalDc, sbi);
            sbi.BasketItem.addDiscountComposite(sellDc);
            if (additionalDc != null)
            {
                sbi.BasketItem.addDiscountComposite(additionalDc);
            }
            addShoppingCardDiscount(discountCompositeGroup, sbi.BasketItem);
        }

        /// <summary>
        /// When the selected card has a maximum discount amount, cuts the two composites so their
        /// combined reduction fits what is left of it, sharing the cut in proportion.
        /// </summary>
        private void handleUsagePrivilegeLimitAmountBySpecialPrice(DiscountResult result, DiscountCompositeGroup dcg, DiscountComposite sellDiscountComposite, DiscountComposite additionalDiscountComposite, SelectBasketItem sbi)
        {

            long cardUid = sellDiscountComposite.CustomerPrivilegeCardUid;
            if (cardUid == 0)
            {
                return;
            }
            CustomerPrivilegeCard card = result.DiscountContext.DiscountCredential.getCustomerPrivilegeCard(cardUid);
            if (card == null || !card.maxDiscountAmount.HasValue)
            {
                return;
            }
            // Both composites switch to money-based calculation whenever the card has a cap, even
            // if no cut turns out to be needed.
            sellDiscountComposite.CalculateType = CalculateType.Money;
            if (additionalDiscountComposite != null)
            {
                additionalDiscountComposite.CalculateType = CalculateType.Money;
            }
            PromotionRuleConfiguration cfg = dcg.DiscountModel.PromotionRuleConfiguration;
            decimal discountMoney = sellDiscountComposite.DiscountMoney + (additionalDiscountComposite == null ? decimal.Zero : additionalDiscountComposite.DiscountMoney);
            // What is left of the card cap after money used under the card's rule uid in the
            // result and the group's total so far.
            decimal enableDiscountMoney = card.maxDiscountAmount.Value - result.getPrivilegeCardDiscountMoney(card.cardRuleUid) - dcg.getTotalDiscountMoney();
            // Nothing is cut while the remainder exceeds the combined reduction; in that case
            // PrivilegeCardDiscountMoney is not increased here.
            if (enableDiscountMoney > discountMoney)
            {
                return;
            }
            // The goods composite gets its proportional share: 12 left against reductions of 15
            // and 5 gives it 9 and leaves 3 for the additional composite.
            decimal newDiscountMoney = NumberUtil.getMoneyAfterRound(enableDiscountMoney * sellDiscountComposite.DiscountMoney / discountMoney);
            decimal newCredentialMoney = sellDiscountComposite.CredentialMoney - newDiscountMoney;
            decimal newDiscountPrice = NumberUtil.getPriceAfterRound(newCredentialMoney / sellDiscountComposite.Quantity);
            sellDiscountComposite.DiscountMoney = newDiscountMoney;
            sellDiscountComposite.DiscountPrice = sellDiscountComposite.CredentialPrice - newDiscountPrice;
            sellDiscountComposite.Discount = NumberUtil.getRateAfterRound(newCredentialMoney / sellDiscountComposite.CredentialMoney * 100);
            // Only the cut amounts are added to the group's card money in this path.
            dcg.PrivilegeCardDiscountMoney += sellDiscountComposite.DiscountMoney;
            if (additionalDiscountComposite != null)
            {
                // The additional composite takes whatever the goods share left, so the two shares
                // add up exactly to the remainder despite rounding.
                decimal additionalDiscountMoney = enableDiscountMoney - newDiscountMoney;
                decimal additionalCredentialMoney = additionalDiscountComposite.CredentialMoney - additionalDiscountMoney;
                decimal additionalDiscountPrice = NumberUtil.getPriceAfterRound(additionalCredentialMoney / sellDiscountComposite.Quantity);

                additionalDiscountComposite.DiscountMoney = additionalDiscountMoney;
                additionalDiscountComposite.DiscountPrice = additionalDiscountComposite.CredentialPrice - additionalDiscountPrice;
                additionalDiscountComposite.Discount = NumberUtil.getRateAfterRound(additionalCredentialMoney / additionalDiscountComposite.CredentialMoney * 100);
                dcg.PrivilegeCardDiscountMoney += additionalDiscountComposite.DiscountMoney;
            }
        }

        /// <summary>
        /// Same proportional cut as the card version, driven by the coupon usage limit instead of
        /// the card cap.
        /// </summary>
        private void handleUsageCouponLimitAmountBySpecialPrice(DiscountResult result, DiscountCompositeGroup dcg, DiscountComposite sellDiscountComposite, DiscountComposite additionalDiscountComposite, BasketItem tgBasketItem)
        {
            PromotionProductDiscountGroup cfg = sellDiscountComposite.DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration as PromotionProductDiscountGroup;

            PromotionCoupon coupon = cfg.PromotionCoupon;
            if (!coupon.isOpenUsageLimitAmount())
            {
                // 没有使用限额
                return;
            }

            // Money-based calculation is set as soon as the coupon has a usage limit, before
            // knowing whether a cut is needed.
            sellDiscountComposite.CalculateType = CalculateType.Money;
            if (additionalDiscountComposite != null)
            {
                additionalDiscountComposite.CalculateType = CalculateType.Money;
            }
            decimal discountMoney = sellDiscountComposite.DiscountMoney + (additionalDiscountComposite == null ? decimal.Zero : additionalDiscountComposite.DiscountMoney);
            // The remainder counts result groups of this rule uid plus this group's total; limit
            // 50 with 30 and 8 used leaves 12.
            decimal enableDiscountMoney = getEnableDiscountMoney(result, dcg);
            if (enableDiscountMoney > discountMoney)
            {
                return;
            }
            // Example: goods credential 60 for 3 units with a cut reduction of 9 leaves 51 paid,
            // 17 per unit, so DiscountPrice becomes 3 and Discount 85.
            decimal newDiscountMoney = NumberUtil.getMoneyAfterRound(enableDiscountMoney * sellDiscountComposite.DiscountMoney / discountMoney);
            decimal newCredentialMoney = sellDiscountComposite.CredentialMoney - newDiscountMoney;
            decimal newDiscountPrice = NumberUtil.getPriceAfterRound(newCredentialMoney / sellDiscountComposite.Quantity);
            sellDiscountComposite.DiscountMoney = newDiscountMoney;
            sellDiscountComposite.DiscountPrice = sellDiscountComposite.CredentialPrice - newDiscountPrice;
            sellDiscountComposite.Discount = NumberUtil.getRateAfterRound(newCredentialMoney / sellDiscountComposite.CredentialMoney * 100);
            if (additionalDiscountComposite != null)
            {
                decimal additionalDiscountMoney = enableDiscountMoney - newDiscountMoney;
                decimal additionalCredentialMoney = additionalDiscountComposite.CredentialMoney - additionalDiscountMoney;
                decimal additionalDiscountPrice = NumberUtil.getPriceAfterRound(additionalCredentialMoney / sellDiscountComposite.Quantity);

                additionalDiscountComposite.DiscountMoney = additionalDiscountMoney;
                additionalDiscountComposite.DiscountPrice = additionalDiscountComposite.CredentialPrice - additionalDiscountPrice;
                additionalDiscountComposite.Discount = NumberUtil.getRateAfterRound(additionalCredentialMoney / additionalDiscountComposite.CredentialMoney * 100);
            }
        }

        /// <summary>
        /// Builds the goods composite for a special price from the line's goods price and money,
        /// stamping the first selected card item onto it when there is one.
        /// </summary>
        private DiscountComposite getSellDiscountBySpecialPrice(PromotionProductDiscount promotion, DiscountCompositeGroup discountCompositeGroup, SelectBasketItem sbi)
        {
            BasketItem basketItem = sbi.BasketItem;
            decimal credentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel,null, SubjectType.Goods);
            decimal credentialMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, null,SubjectType.Goods);

            decimal originalPrice = basketItem.getTotalOriginalPrice(discountCompositeGroup.DiscountModel, null,SubjectType.Goods);
            // Rate as in getCredentialAndDiscountPrice: original 50 with special price 40 gives
            // 80, and a zero original price gives 100.
            decimal discount = originalPrice.CompareTo(decimal.Zero) != 0 ? NumberUtil.getRateAfterRound(promotion.DiscountPrice / originalPrice * 100) : 100;
            decimal newDiscountPrice;
            decimal newDiscountMoney;
            // A line already carrying any model keeps its current price scaled by the rate, so 45
            // becomes 36; otherwise the special price is used as the new unit price.
            if (basketItem.hasAnyDiscountModel())
            {
                newDiscountPrice = NumberUtil.getPriceAfterRound(credentialPrice * discount / 100);
                newDiscountMoney = NumberUtil.getMoneyAfterRound(newDiscountPrice * basketItem.Quantity);
            }
            else
            {
                newDiscountPrice = promotion.DiscountPrice.GetValueOrDefault();
                newDiscountMoney = NumberUtil.getMoneyAfterRound(newDiscountPrice * basketItem.Quantity);
            }
            DiscountComposite dc = new DiscountComposite(discountCompositeGroup, basketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            dc.SubjectType = SubjectType.Goods;
            dc.CalculateType = CalculateType.Price;
            dc.DiscountType = DiscountType.PROMOTION_PRODUCT_DISCOUNT;
            dc.Quantity = basketItem.Quantity;
            dc.Discount = discount;
            // DiscountPrice and DiscountMoney store the reductions: 2 units at 50 dropping to 40
            // give 10 per unit and 20 in money.
            dc.DiscountPrice = credentialPrice - newDiscountPrice;
            dc.DiscountMoney = credentialMoney - newDiscountMoney;
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = credentialMoney;
            // The first entry of the selected card items supplies the card uid and card item id
            // that the card cap step reads later.
            if (sbi.SelectPrivilegeCards.Count > 0)
            {
                var card=sbi.SelectPrivilegeCards.FirstOrDefault().Key;
                dc.CustomerPrivilegeCardUid = card.cardUid;
                dc.CustomerPrivilegeCardItemId = card.id;
            }
            return dc;
        }

        /// <summary>
        /// Builds a composite for the other-subject part of the line at the goods rate, or returns
        /// null when that part has no money.
        /// </summary>
        private DiscountComposite getAdditionDiscountBySpecialPrice(DiscountCompositeGroup discountCompositeGroup, SelectBasketItem sbi, decimal discount)
        {
            BasketItem basketItem = sbi.BasketItem;
            // Other-subject money under the promotion mode decides whether this composite exists
            // at all.
            decimal afternoonStoreMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, SubjectType.Others);
            if (afternoonStoreMoney.CompareTo(decimal.Zero) == 0)
            {
                return null;
            }
            decimal credentialPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion, SubjectType.Others);
            // Example: an other-subject price of 5 at rate 80 gives a new unit price of 4 and a
            // reduction of 1 per unit.
            decimal newDiscountPrice = NumberUtil.getPriceAfterRound(credentialPrice * discount / 100);
            DiscountComposite dc = new DiscountComposite(discountCompositeGroup, basketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            dc.SubjectType = SubjectType.Additional;
            dc.CalculateType = CalculateType.Price;
            dc.DiscountType = DiscountType.PROMOTION_PRODUCT_DISCOUNT;
            dc.Quantity = basketItem.Quantity;
            dc.Discount = discount;
            dc.DiscountPrice = credentialPrice - newDiscountPrice;
            // The money reduction is the part's money minus the rounded new price times the
            // quantity, not the unit reduction times the quantity, so rounding is absorbed here.
            dc.DiscountMoney = afternoonStoreMoney - NumberUtil.getMoneyAfterRound(newDiscountPrice * dc.Quantity);
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = afternoonStoreMoney;
            if (sbi.SelectPrivilegeCards.Count > 0)
            {
                var card = sbi.SelectPrivilegeCards.FirstOrDefault().Key;
                dc.CustomerPrivilegeCardUid = card.cardUid;
                dc.CustomerPrivilegeCardItemId = card.id;
            }
            return dc;
        }

        /// <summary>
        /// Percentage entries get the discount composite first and then, when the group uses a
        /// shopping card, the shopping card composite for the rest of the line.
        /// </summary>
        private void addPromotionDiscountByDiscount(DiscountResult result, PromotionProductDiscount promotion, DiscountCompositeGroup dcg, SelectBasketItem sbi)
        {
            addDiscountByDiscount(result, dcg, promotion, sbi);
            addShoppingCardDiscount(dcg, sbi.BasketItem);
        }

        /// <summary>
        /// Builds the percentage composite for one line, then cuts it to the coupon remainder and
        /// the card cap when those apply.
        /// </summary>
        private void addDiscountByDiscount(DiscountResult result, DiscountCompositeGroup dcg, PromotionProductDiscount promotion, SelectBasketItem sbi)
        {
            BasketItem tgBasketItem = sbi.BasketItem;
            decimal credentialPrice = tgBasketItem.getTotalPrice(dcg.DiscountModel, DiscountMode.Enjoy_Promotion);
            decimal credentialMoney = tgBasketItem.getTotalMoney(dcg.DiscountModel, DiscountMode.Enjoy_Promotion);
            // newDiscountPrice holds the unit price after the rate: 20 at Discount 80 gives 16,
            // and for 3 units newDiscountMoney is 48.
            decimal newDiscountPrice = NumberUtil.getPriceAfterRound(credentialPrice * promotion.Discount / 100);
            decimal newDiscountMoney = NumberUtil.getMoneyAfterRound(newDiscountPrice * tgBasketItem.Quantity);
            // newPrice and newMoney hold the reductions: 4 per unit and 12 in money against a
            // credential of 60.
            decimal newPrice = credentialPrice - newDiscountPrice;
            decimal newMoney = credentialMoney - newDiscountMoney;

            //使用优惠券优惠后的余额 

            CalculateType newCalType = CalculateType.Discount;
            decimal newDiscount = promotion.Discount;
            PromotionProductDiscountGroup cfg = dcg.DiscountModel.PromotionRuleConfiguration as PromotionProductDiscountGroup;
            PromotionCoupon coupon = cfg.PromotionCoupon;
            // With a usage limit the composite becomes money-based; a remainder of 9 below the
            // reduction of 12 leaves 51 paid, 17 per unit, a reduction of 3 and Discount 85.
            if (coupon.isOpenUsageLimitAmount())
            {
                newCalType = CalculateType.Money;
                decimal enableDiscountMoney = getEnableDiscountMoney(result, dcg);
                if (enableDiscountMoney < newMoney)
                {
                    newMoney = enableDiscountMoney;
                    newDiscountMoney = credentialMoney - newMoney;
                    newDiscountPrice = NumberUtil.getPriceAfterRound(newDiscountMoney / tgBasketItem.Quantity);
                    newPrice = credentialPrice - newDiscountPrice;
                    newDiscount = NumberUtil.getRateAfterRound(newDiscountMoney / credentialMoney * 100);
                }
            }

            // The card cap then applies to whatever the coupon step left, taking the smaller of
            // the two reductions.
            if (sbi.SelectPrivilegeCards.Count > 0)
            {
                long cardUid = sbi.SelectPrivilegeCards.FirstOrDefault().Key.cardUid;
                CustomerPrivilegeCard card = result.DiscountContext.DiscountCredential.getCustomerPrivilegeCard(cardUid);
                // The card looked up by uid is dereferenced directly, so the selected card item's
                // card must be present in the credential.
                if (card.maxDiscountAmount.HasValue)
                {
                    newCalType = CalculateType.Money;
                    // What is left of the card cap after money used under the card's rule uid in
                    // the result and the group's total so far.
                    decimal newDiscountMoney2 = card.maxDiscountAmount.Value - result.getPrivilegeCardDiscountMoney(card.cardRuleUid)-dcg.getTotalDiscountMoney();
                    if (newDiscountMoney2<newMoney)
                    {
                        newMoney=newDiscountMoney2;
                        newDiscountMoney = credentialMoney - newMoney;
                        newDiscountPrice = NumberUtil.getPriceAfterRound(newDiscountMoney / tgBasketItem.Quantity);
                        newPrice = credentialPrice - newDiscountPrice;
                        newDiscount = NumberUtil.getRateAfterRound(newDiscountMoney / credentialMoney * 100);
                    }
                }
            }
            DiscountComposite dc = new DiscountComposite(dcg, tgBasketItem);
            dc.DiscountMode = DiscountMode.Enjoy_Promotion;
            // Discount-based calculation remains only when neither a coupon limit nor a card cap
            // is in play.
            dc.CalculateType = newCalType;
            dc.DiscountType = DiscountType.PROMOTION_PRODUCT_DISCOUNT;
            dc.Quantity = tgBasketItem.Quantity;
            dc.Discount = newDiscount;
            dc.DiscountPrice = newPrice;
            dc.DiscountMoney = newMoney;
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = credentialMoney;
            if (sbi.SelectPrivilegeCards.Count > 0)
            {
                var card = sbi.SelectPrivilegeCards.FirstOrDefault().Key;
                dc.CustomerPrivilegeCardUid = card.cardUid;
                dc.CustomerPrivilegeCardItemId = card.id;
                // The full reduction counts as card money whenever a card item was selected,
                // clamped or not.
                dcg.PrivilegeCardDiscountMoney += dc.DiscountMoney;
            }
            tgBasketItem.addDiscountComposite(dc);
        }

        /// <summary>
        /// Adds a composite for the part of the line outside the promotion, with no reduction, so
        /// groups tied to a shopping card also account for that part.
        /// </summary>
        private void addShoppingCardDiscount(DiscountCompositeGroup discountCompositeGroup, BasketItem tgBasketItem)
        {
            //不支持优惠后余额支付
            if (!discountCompositeGroup.DiscountModel.PromotionRuleConfiguration.isOpenShoppingCard())
            {
                return;
            }
            // Nothing is added when the part outside the promotion has no money.
            decimal afternoonStoreMoney = tgBasketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion);
            if (afternoonStoreMoney.CompareTo(decimal.Zero) == 0)
            {
                return;
            }
            decimal credentialPrice = tgBasketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.No_Enjoy_Promotion);
            DiscountComposite dc = new DiscountComposite(discountCompositeGroup, tgBasketItem);
            dc.DiscountMode = DiscountMode.No_Enjoy_Promotion;
            dc.CalculateType = CalculateType.Discount;
            dc.DiscountType = DiscountType.NONE;
            dc.Quantity = tgBasketItem.Quantity;
            dc.Discount = new decimal(100);
            dc.DiscountPrice = decimal.Zero;
            dc.DiscountMoney = decimal.Zero;
            dc.CredentialPrice = credentialPrice;
            dc.CredentialMoney = afternoonStoreMoney;
            tgBasketItem.addDiscountComposite(dc);
        }

        /// <summary>
        /// Remaining coupon usage allowance for this group; can be zero or negative once the limit
        /// is used up, and a null limit counts as zero.
        /// </summary>
        private decimal getEnableDiscountMoney(DiscountResult result, DiscountCompositeGroup dcg)
        {
            PromotionRuleConfiguration cfg = dcg.DiscountModel.PromotionRuleConfiguration;
            //优惠使用额度
            decimal usedDiscountMoney = getUsedPromotionDiscountMoney(result, cfg) + dcg.getTotalDiscountMoney();

            //剩余的可用优惠使用额度
            decimal enableDiscountMoney = cfg.PromotionCoupon.UsageLimitAmount.GetValueOrDefault() - usedDiscountMoney;
            // Example: limit 50, 30 used by earlier result groups of this rule and 8 by this group
            // gives 12.
            return enableDiscountMoney;
        }

        /// <summary>
        /// Sums the reductions of every result group whose configuration has the same promotion
        /// rule uid, including groups from earlier passes of this rule.
        /// </summary>
        private decimal getUsedPromotionDiscountMoney(DiscountResult result, PromotionRuleConfiguration cfg)
        {
            decimal usedDiscountMoney = decimal.Zero;
            foreach (DiscountCompositeGroup discountCompositeGroup in result.DiscountCompositeGroups)
            {
                // Matching is by rule uid, so clones of the same configuration count together.
                if (discountCompositeGroup.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid == cfg.PromotionRule.Uid)
                {
                    usedDiscountMoney += discountCompositeGroup.getTotalDiscountMoney();
                }
            }
            return usedDiscountMoney;
        }

        /// <summary>
        /// Orders entries inside each group and then the groups themselves by the price of the
        /// first line each entry would match.
        /// </summary>
        public override void sortPromotions(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            if (items.Count <= 0)
            {
                return;
            }

            // Prices are computed once for all groups and shared by both comparators.
            IDictionary<PromotionProductDiscount, decimal> discountDict = initDiscountPrice(context, handlerContext, items);
            foreach (PromotionRuleConfiguration item in items)
            {
                PromotionProductDiscountGroup config = item as PromotionProductDiscountGroup;
                // Entries are sorted before the groups, because a group's weight is read from its
                // first entry.
                config.PromotionProductDiscounts.Sort(new PromotionProductDiscountComparator(context, config, discountDict));
            }

            // Groups are ordered only after every entry list has been sorted.
            items.Sort(new PromotionProductDiscountGroupComparator(context, items, discountDict));
        }

        /// <summary>
        /// Maps each entry to the original price of the first line it would take, in the same price
        /// order tryDoPromotion uses, or decimal.MaxValue when it matches no line.
        /// </summary>
        private IDictionary<PromotionProductDiscount, decimal> initDiscountPrice<T>(DiscountContext context, DiscountHandlerContext handlerContext, IList<T> promotionRuleConfigurations)
        {
            IDictionary<PromotionProductDiscount, decimal> discountDict = new Dictionary<PromotionProductDiscount, decimal>();
            foreach (T promotionRuleConfiguration in promotionRuleConfigurations)
            {
                PromotionProductDiscountGroup group = promotionRuleConfiguration as PromotionProductDiscountGroup;
                // Starts from the whole basket for every group, not from any subset.
                List<BasketItem> basketItems = context.Basket.BasketItems;
                // The list sorted next is the copy returned here, so the order of
                // context.Basket.BasketItems itself is left as it was.
                basketItems = getPromotionGroupAvailableBasketItems(context, group, basketItems);
                //各商品对应的当前现价进行排序
                handlerContext.SortCalculator.sort(basketItems, group.DiscountHighPriceProductFirst.GetValueOrDefault() < 1 ? BasketItemSortType.ASC : BasketItemSortType.DESC);
                DiscountModel dm = new DiscountModel(getDiscountModelType(), group);
                foreach (PromotionProductDiscount discount in group.PromotionProductDiscounts)
                {
                    // The entry filter keeps the sorted order, so the first line is the cheapest
                    // or the dearest depending on the group flag.
                    IList<BasketItem> groupAvailableBasketItems = getPromotionAvailableBasketItems(context, group, discount, basketItems);
                    if (groupAvailableBasketItems == null || groupAvailableBasketItems.Count == 0)
                    {
                        // Entries with no lines get the largest value so they sort after all
                        // priced entries in ascending order.
                        discountDict[discount] = decimal.MaxValue;
                    }
                    else
                    {
                        // The dictionary is keyed by entry object, and a key seen again takes the
                        // later value.
                        discountDict[discount] = groupAvailableBasketItems[0].getTotalOriginalPrice(dm, DiscountMode.Enjoy_Promotion);
                    }
                }
            }
            return discountDict;
        }

        /// <summary>
        /// Orders groups by the price of their first entry, cheapest first, keeping the incoming
        /// order for equal prices.
        /// </summary>
        private class PromotionProductDiscountGroupComparator : IComparer<PromotionRuleConfiguration>
        {
            private IDictionary<PromotionProductDiscount, decimal> discountDict;

            /// <summary>
            /// Remembers each group's incoming position; List.Sort is not stable, so this tie-break
            /// is what keeps equal groups in their earlier order.
            /// </summary>
            private Dictionary<PromotionRuleConfiguration, int> itemDict;

            public PromotionProductDiscountGroupComparator(DiscountContext context, List<PromotionRuleConfiguration> items, IDictionary<PromotionProductDiscount, decimal> discountDict)
            {
                this.discountDict = discountDict;
                this.itemDict = new Dictionary<PromotionRuleConfiguration, int>(items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    itemDict[items[i]] = i;
                }
            }

            /// <summary>
            /// Groups absent from the list given to the constructor would make the dictionary
            /// lookups throw, so only the list being sorted may be compared.
            /// </summary>
            public int Compare(PromotionRuleConfiguration l, PromotionRuleConfiguration r)
            {
                decimal leftWeight = getWeight(l);
                decimal rightWeight = getWeight(r);
                int result = leftWeight.CompareTo(rightWeight);
                if (result == 0)
                {
                    // Equal weights fall back to the incoming positions, so the comparison returns
                    // zero only for the same group.
                    result = itemDict[l] - itemDict[r];
                }
                return result;
            }

            /// <summary>
            /// A group's weight is its first entry's price from the shared dictionary.
            /// </summary>
            protected decimal getWeight(PromotionRuleConfiguration promotionRuleConfiguration)
            {
                PromotionProductDiscountGroup group = promotionRuleConfiguration as PromotionProductDiscountGroup;
                if (group.PromotionProductDiscounts.Count <= 0)
                {
                    // Groups without entries get the largest weight and go last.
                    return decimal.MaxValue;
                }
                PromotionProductDiscount promotionProductDiscount = group.PromotionProductDiscounts[0];
                return discountDict[promotionProductDiscount];
            }
        }

        /// <summary>
        /// Orders the entries inside one group: product-specific entries first, then by price and
        /// rate, with the flag reversing that order and the incoming position breaking ties.
        /// </summary>
        private class PromotionProductDiscountComparator : IComparer<PromotionProductDiscount>
        {
            /// <summary>
            /// Read once from the group; 1 or more reverses the price and rate order.
            /// </summary>
            private int discountHighPriceProductFirst;

            /**
             * 某商品在组合中的位置
             */
            private Dictionary<PromotionProductDiscount, int> promotionDict;

            /*
             * 某商品对应的价格
             */
            private IDictionary<PromotionProductDiscount, decimal> discountDict;

            public PromotionProductDiscountComparator(DiscountContext context, PromotionProductDiscountGroup group, IDictionary<PromotionProductDiscount, decimal> discountDict)
            {
                this.discountHighPriceProductFirst = group.DiscountHighPriceProductFirst.GetValueOrDefault();
                List<PromotionProductDiscount> promotions = group.PromotionProductDiscounts;
                this.promotionDict = new Dictionary<PromotionProductDiscount, int>(promotions.Count);
                for (int i = 0; i < promotions.Count; i++)
                {
                    promotionDict[promotions[i]] = i;
                }
                this.discountDict = discountDict;
            }

            /// <summary>
            /// Product-specific means a non-zero ProductUid; this preference is decided before the
            /// flag is looked at, so it is never reversed.
            /// </summary>
            public int Compare(PromotionProductDiscount l, PromotionProductDiscount r)
            {
                // A specific entry on the left and a general one on the right puts the left first.
                if (l.ProductUid != 0 && r.ProductUid == 0)
                {
                    return -1; //指定商品优先
                }
                if (r.ProductUid != 0 && l.ProductUid == 0)
                {
                    return 1; //指定商品优先
                }
                // Prices come from initDiscountPrice; two category entries priced 30 and 50 order
                // 30 first with the flag off and 50 first with it on.
                decimal leftCurrentPrice = discountDict[l];
                decimal rightCurrentPrice = discountDict[r];
                int result = leftCurrentPrice.CompareTo(rightCurrentPrice);
                if (result == 0)   //优惠价格相同 按优惠排序
                {
                    result = l.Discount.CompareTo(r.Discount);
                }
                // The reversal also flips the rate tie-break, so with the flag on a higher
                // Discount value comes first for equal prices.
                if (discountHighPriceProductFirst >= 1)
                {
                    result *= -1;
                }
                // Position decides only after the reversal, so equal entries always keep their
                // incoming order.
                if (result == 0)
                {
                    result = promotionDict[l] - promotionDict[r];
                }
                return result;
            }
        }

        /// <summary>
        /// Drops groups that no basket line can use and replaces every kept group with a clone
        /// holding only the entries that match at least one line.
        /// </summary>
        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            //倒序，因为移除，下标变了
            for (int i = items.Count - 1; i >= 0; i--)
            {
                // A hard cast, so a configuration of another type throws instead of being skipped.
                PromotionProductDiscountGroup group = (PromotionProductDiscountGroup)items[i];
                List<BasketItem> basketItems = context.Basket.BasketItems;
                //优惠券+会员卡匹配
                basketItems = getPromotionGroupAvailableBasketItems(context, group, basketItems);
                // 实际销售商品项都不存在需要匹配的会员卡时移除该会员卡  如果两商品组合促销循环中 第一个商品项匹配会员卡成功后 第二个商品项匹配会员卡失败 那么最终拆分小票时 会有问题
                if (!(basketItems.Count > 0))
                {
                    // A group left with no lines after the shopping card filter is removed with a
                    // BasketItem reason, and its entries are not checked.
                    handlerContext.addPromotionReason(new PromotionReason(group, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                    continue;
                }
                // Entries are kept in their existing order; only those without any line are
                // dropped.
                List<PromotionProductDiscount> promotionProductDiscounts = new List<PromotionProductDiscount>();
                foreach (PromotionProductDiscount discount in group.PromotionProductDiscounts)
                {
                    List<BasketItem> groupAvailableBasketItems = getPromotionAvailableBasketItems(context, group, discount, basketItems);
                    if (groupAvailableBasketItems.Count > 0)
                    {
                        promotionProductDiscounts.Add(discount);
                    }
                }
                // A clone is stored in the list, so the loaded group keeps its full entry list for
                // other baskets.
                if (promotionProductDiscounts.Count > 0)
                {
                    //复制过滤后的groupDiscount
                    PromotionProductDiscountGroup newGroup = group.Clone<PromotionProductDiscountGroup>();
                    // Only the entry list is replaced on the clone; all other settings come from
                    // the copied group.
                    newGroup.PromotionProductDiscounts = promotionProductDiscounts;
                    // Writing at the same index is safe during the backward walk, since only
                    // removals shift later items.
                    items[i] = newGroup;
                }
                else
                {
                    // A group whose entries all failed is removed with the same reason as a group
                    // with no lines.
                    handlerContext.addPromotionReason(new PromotionReason(group, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns the lines this group could discount: lines the rule filter still allows for this
        /// model, passing the shopping card filter, whose product appears among any entry's
        /// eligible lines.
        /// </summary>
        public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration promotion, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionProductDiscountGroup group = (PromotionProductDiscountGroup)promotion;
            // Only read here, so the configuration is not cloned.
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, group, false);
            //未享用过优惠的商品
            basketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
            //优惠券+会员卡匹配
            basketItems = getPromotionGroupAvailableBasketItems(context, group, basketItems);
            // An empty list is returned as is, without checking entries.
            if (!(basketItems.Count > 0))
            {
                return basketItems;
            }
            // Product uids are collected from every entry, and may repeat.
            List<long> productUids = new List<long>();
            foreach (PromotionProductDiscount discount in group.PromotionProductDiscounts)
            {
                productUids.AddRange(getPromotionAvailableBasketItems(context, group, discount, basketItems).Select(i => i.ProductUid).ToList());
            }
            // Lines are kept by product uid, so a line of the same product as an eligible line is
            // kept too, and the order of basketItems is preserved.
            return basketItems.Where(it => productUids.Contains(it.ProductUid)).ToList();
        }

        /// <summary>
        /// Single-line version of the checks in filterPromotionsWithBasket: true when the line
        /// passes the shopping card filter and at least one entry accepts it.
        /// </summary>
        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration promotion, BasketItem basketItem)
        {
            PromotionProductDiscountGroup group = (PromotionProductDiscountGroup)promotion;
            // 实际销售商品项都不存在需要匹配的会员卡时移除该会员卡  如果两商品组合促销循环中 第一个商品项匹配会员卡成功后 第二个商品项匹配会员卡失败 那么最终拆分小票时 会有问题
            List<BasketItem> basketItems = new List<BasketItem>() { basketItem };
            // The shopping card filter runs on a one-line list, so it either keeps the line or
            // empties the list.
            basketItems = getPromotionGroupAvailableBasketItems(context, group, basketItems);
            if (!(basketItems.Count > 0))
            {
                return false;
            }
            // The first accepting entry ends the search; later entries are not checked.
            foreach (PromotionProductDiscount discount in group.PromotionProductDiscounts)
            {
                List<BasketItem> groupAvailableBasketItems = getPromotionAvailableBasketItems(context, group, discount, basketItems);
                if (groupAvailableBasketItems.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each entry adds to exactly one part of the scope, checked in the same priority as
        /// getPromotionAvailableBasketItems: product, then category, then selection rule.
        /// </summary>
        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionProductDiscountGroup group = (PromotionProductDiscountGroup)promotion;
            PromotionProductScope scope = new PromotionProductScope(group);
            foreach (PromotionProductDiscount discount in group.PromotionProductDiscounts)
            {
                // An entry with none of the three set adds nothing to the scope, although
                // getPromotionAvailableBasketItems would give it every line.
                if (discount.ProductUid > 0)
                {
                    scope.IncludeProductUids.Add(discount.ProductUid);
                }
                else if (discount.CategoryUid > 0)
                {
                    scope.IncludeCategoryUids.Add(discount.CategoryUid);
                }
                else if (discount.PromotionProductSelectionRuleUid.HasValue)
                {
                    PromotionProductSelectionRule selectionRule = getPromotionProductSelectionRule(context, discount);
                    PromotionProductSelectionFilter.buildProductScope(scope, selectionRule);
                }
            }
            return scope;
        }
        #region otherMethod
        /// <summary>
        /// Returns a new list in every case, so callers can sort or reorder it without touching the
        /// list they passed in.
        /// </summary>
        private List<BasketItem> getPromotionGroupAvailableBasketItems(DiscountContext context, PromotionProductDiscountGroup promotion, List<BasketItem> basketItems)
        {
            // Copying first means the result is never the same object as the argument, even when
            // no filter applies.
            basketItems = new List<BasketItem>(basketItems);
            // Only groups tied to a shopping card are filtered; all others get the full copy.
            if (promotion.isOpenShoppingCard())
            {
                ShoppingCard shoppingCard = null;
                // The first card in the credential with the group's rule uid decides the filter,
                // whereas tryHandleShoppingCard later draws on every card with that rule uid.
                foreach (ShoppingCard sc in context.DiscountCredential.ShoppingCards)
                {
                    if (sc.ShoppingCardRuleUid == promotion.ShoppingCardRule.Uid)
                    {
                        shoppingCard = sc;
                        break;
                    }
                }
                // With no matching card the lines are left unfiltered here; tryHandleShoppingCard
                // then finds no card to pay and rejects them.
                if (shoppingCard != null)
                {
                    basketItems = BasketItemUtil.filterByShoppingCard(basketItems, shoppingCard);
                }
            }
            return basketItems;
        }


        /// <summary>
        /// Selects the lines one entry applies to, preferring a product uid, then a category uid,
        /// then a selection rule; an entry with none of these applies to every line.
        /// </summary>
        private List<BasketItem> getPromotionAvailableBasketItems(DiscountContext context, PromotionProductDiscountGroup promotionGroup, PromotionProductDiscount promotion, List<BasketItem> basketItems)
        {
            // Copied for the same reason as in getPromotionGroupAvailableBasketItems, so the
            // fallback case never hands back the caller's list.
            basketItems = new List<BasketItem>(basketItems);
            // Only positive uids count; zero or negative product and category uids fall through to
            // the next test.
            if (promotion.ProductUid > 0)
            {
                basketItems = BasketItemUtil.getItemsByProductUid(basketItems, promotion.ProductUid);
            }
            else if (promotion.CategoryUid > 0)
            {
                basketItems = BasketItemUtil.getItemsByCategoryUid(basketItems, promotion.CategoryUid);
            }
            else if (promotion.PromotionProductSelectionRuleUid.HasValue)
            {
                PromotionProductSelectionRule selectionRule = getPromotionProductSelectionRule(context, promotion);
                basketItems = PromotionProductSelectionFilter.filter(basketItems, selectionRule, promotionGroup);
            }
            return basketItems;
        }

        /// <summary>
        /// Loads the entry's selection rule on first use and keeps it on the entry, so later calls
        /// reuse it.
        /// </summary>
        private PromotionProductSelectionRule getPromotionProductSelectionRule(DiscountContext context, PromotionProductDiscount promotion)
        {
            // A null answer from the provider is not remembered, so it is requested again on the
            // next call.
            if (promotion.PromotionProductSelectionRule == null)
            {
                promotion.PromotionProductSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.PromotionProductSelectionRuleUid, context.UserId);
            }
            return promotion.PromotionProductSelectionRule;
        }
        #endregion

        /// <summary>
        /// Holds what one tryDoPromotion call shares between its passes: the contexts, the group,
        /// the expected item and the privilege card allowances still left.
        /// </summary>
        private class ProductDiscountGroupContext
        {
            public DiscountContext Context
            {
                get;
                set;
            }

            public DiscountResult Result
            {
                get;
                set;
            }

            public PromotionProductDiscountGroup Promotion
            {
                get;
                set;
            }

            public ExpectedMatchingRuleItem ExpectedRuleItem
            {
                get;
                set;
            }

            /// <summary>
            /// Filled by initPromotionContext and reduced by subUsePrivilegeCard;
            /// tryHandlePrivilegeCardItem reads it to pick the card item for a line.
            /// </summary>
            public List<SelectPrivilegeCardItem> PrivilegeCardItems { get; set; } = new List<SelectPrivilegeCardItem>();

            public ProductDiscountGroupContext(DiscountContext context, DiscountResult result, PromotionProductDiscountGroup promotion, ExpectedMatchingRuleItem expectedRuleItem)
            {
                this.Context = context;
                this.Result = result;
                this.Promotion = promotion;
                this.ExpectedRuleItem = expectedRuleItem;
            }

            //扣除已经匹配中的会员卡可用次数
            public void subUsePrivilegeCard(Dictionary<CustomerPrivilegeCardItem, int> SelectPrivilegeCards)
            {
                // Walks backward so removing an exhausted allowance does not skip the entry after
                // it.
                for (int i = PrivilegeCardItems.Count - 1; i >= 0; i--)
                {
                    SelectPrivilegeCardItem item = PrivilegeCardItems[i];
                    int privilegeCardItemTimes;
                    // Lookup is by card item key, so only allowances whose card item was used in
                    // the selection are reduced.
                    if (SelectPrivilegeCards.TryGetValue(item.CardItem, out privilegeCardItemTimes))
                    {
                        item.UseTimes -= privilegeCardItemTimes;
                        // Example: an allowance of 3 with 3 times used drops to 0 and is removed,
                        // so later passes cannot choose it.
                        if (item.UseTimes <= 0)
                        {
                            PrivilegeCardItems.RemoveAt(i);
                            continue;
                        }
                    }
                }
            }
        }
    }
}
