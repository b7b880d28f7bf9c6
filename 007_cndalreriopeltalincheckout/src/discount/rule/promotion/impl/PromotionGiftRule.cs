/*
 * Works out how many times a gift promotion applies to a basket, and records which basket items
 * are given free and which count as the purchase requirement. buildGiftContext picks one of three
 * matching schemes from the promotion's settings: selection rules, quorum quantities over one
 * candidate list, or fixed per-product quantity maps. tryDoPromotion repeats a one-unit match,
 * folds each success into one merged match and lowers each matched item's UsableQuantity, which
 * the next round reads. With DoPromotion set, matched items are split off and given discount
 * composites; buildPromotion is a looser pass that records shortfalls instead of failing.
 */
namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.impl
{
	using System;
	using System.Collections.Generic;
	using cn.dalrerio.peltalin.checkout.discount.handler;
	using cn.dalrerio.peltalin.checkout.domain;
	using cn.dalrerio.peltalin.checkout.util;
	using cn.dalrerio.peltalin.checkout.vo;

	using System.Linq;
	using cn.dalrerio.peltalin.checkout.data;

	/// <summary>
	/// 商品指定赠送；
	/// 1.EnjoyCustomerDiscount： 赠品支持会员折扣，用于多个优惠互斥时确认那个优惠价格较低；
	/// </summary>
	public class PromotionGiftRule : PromotionDSLRule
	{
        /// <summary>
        /// Values of GiftContext.Type, chosen in buildGiftContext: NONE uses the fixed
        /// GiftItems/RequireItems product maps, OPTION uses the two quorum quantities over one
        /// candidate list, SELECTION uses the gift and require selection rules.
        /// tryMatchPromotionGift and buildPromotionGift dispatch on them, and any value other than
        /// SELECTION or OPTION falls through to the fixed path.
        /// </summary>
        private const int GIFT_TYPE_NONE = 1;
        private const int GIFT_TYPE_OPTION = 2;
        private const int GIFT_TYPE_SELECTION = 3;

        /// <summary>
        /// Values compared against promotion.Mode, which is copied into GiftContext.Mode. QUANTITY
        /// counts units, SAME_ITEM counts distinct product uids, and CALCULATE_CONSUMPTION counts
        /// money in selection require matching. The option-scheme matchers only test for QUANTITY,
        /// so any other mode counts distinct uids there.
        /// </summary>
        private const int MODE_QUANTITY = 0;
        private const int MODE_SAME_ITEM = 1;
        private const int MODE_CALCULATE_CONSUMPTION = 2;

        /// <summary>
        /// 条件（资格）匹配器，限定赠送指定商品的条件范围
        /// </summary>
        private class GiftContext
        {
            /// <summary>
            /// Filled only for the NONE type: basket items grouped by ProductUid. removeItem drops
            /// a uid's key once its list empties, so an empty dictionary tells
            /// tryMatchPromotionGiftQuantity that no rounds are left.
            /// </summary>
            public Dictionary<long, List<BasketItem>> ItemWithFixed { get; set; }

            /// <summary>
            /// Filled only for the OPTION type. Gifts are taken walking it from the front and
            /// requirements walking it from the back, so with an ascending sort the lowest-ranked
            /// items are given away.
            /// </summary>
            public List<BasketItem> ItemWithLowest { get; set; }

            /// <summary>
            /// Gift candidates for the SELECTION type. An item may also sit in
            /// ItemRequireWithSelect; the matchers use that overlap to prefer items that are only
            /// in one of the two lists.
            /// </summary>
            public List<BasketItem> ItemGiftWithSelect { get; set; }

            public List<BasketItem> ItemRequireWithSelect { get; set; }

            /// <summary>
            /// Type and Mode are set once in buildGiftContext. Type decides which of the item
            /// collections exist; the others stay null, and removeItem touches only the ones for
            /// the current Type.
            /// </summary>
            public int Type { get; set; }
            public int Mode { get; set; }
            /// <summary>
            /// Scratch state for selection require matching. matchRequireSelectionAndCounts resets
            /// both on each call, and doMatchRequireSelectionAndCounts consumes NeedResource as
            /// either a count of uids, a unit count or an amount of money, depending on Mode.
            /// </summary>
            public List<long> ProductUids { get; set; }
            public decimal NeedResource { get; set; }
            /// <summary>
            /// Called by handleUsableQuantity when an item's UsableQuantity reaches exactly zero,
            /// so later rounds stop offering it. For SELECTION the item is removed from both lists
            /// because it may be in either.
            /// </summary>
            public void removeItem(BasketItem basketItem)
            {
                if (Type == GIFT_TYPE_SELECTION)
                {
                    ItemGiftWithSelect.Remove(basketItem);
                    ItemRequireWithSelect.Remove(basketItem);
                }
                else if (Type == GIFT_TYPE_OPTION)
                {
                    ItemWithLowest.Remove(basketItem);
                }
                else
                {
                    List<BasketItem> items;
                    if (ItemWithFixed.TryGetValue(basketItem.ProductUid, out items))
                    {
                        items.Remove(basketItem);
                        if (items.Count <= 0)
                        {
                            ItemWithFixed.Remove(basketItem.ProductUid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Orders items by the summed undiscounted money of all items sharing their ProductUid,
        /// cheapest product first. For example, product A with items worth 10 and 5 totals 15,
        /// product B with one item worth 12 totals 12, so B's item sorts before both of A's. Every
        /// compared item must be in both constructor lists, or the dictionary lookups throw
        /// KeyNotFoundException.
        /// </summary>
        private class BasketItemMoneyComparator : IComparer<BasketItem>
        {

            private Dictionary<long, decimal> productMoneyDict = new Dictionary<long, decimal>();
            private Dictionary<BasketItem, int> itemDict = new Dictionary<BasketItem, int>();

            public BasketItemMoneyComparator(List<BasketItem> discountedBasketItems, List<BasketItem> basketItems)
            {
                // Each item's position in discountedBasketItems is the tie-breaker in Compare. A
                // later duplicate reference overwrites the earlier index.
                for (int i = 0; i < discountedBasketItems.Count; i++)
                {
                    itemDict[discountedBasketItems[i]] = i;
                }

                foreach (BasketItem basketItem in basketItems)
                {
                    // getTotalMoney(null) is the item's money without a discount model. It is
                    // added into its product's running total, so each product uid keys one sum.
                    decimal originMoney = basketItem.getTotalMoney(null);
                    decimal money;
                    if (!productMoneyDict.TryGetValue(basketItem.ProductUid, out money))
                    {
                        money = 0;
                    }
                    productMoneyDict[basketItem.ProductUid] = money + originMoney;
                }
            }

            public int Compare(BasketItem l, BasketItem r)
            {
                decimal lmoney = productMoneyDict[l.ProductUid];
                decimal rmoney = productMoneyDict[r.ProductUid];

                int cmp = lmoney.CompareTo(rmoney);
                if (cmp == 0)
                {
                    // 保持价格排序稳定性
                    cmp = itemDict[l] - itemDict[r];
                }
                return cmp;
            }
        }

        /// <summary>
        /// Sorts promotions by weight from getSortPromotionRuleWeight, highest first, with ties
        /// kept in their original list order.
        /// </summary>
        private class PromotionGiftComparator : IComparer<PromotionRuleConfiguration>
        {

            private IDictionary<PromotionRuleConfiguration, decimal> weights;
            private Dictionary<PromotionRuleConfiguration, int> itemDict;

            public PromotionGiftComparator(DiscountContext context, List<PromotionRuleConfiguration> items, IDictionary<PromotionRuleConfiguration, decimal> weights)
            {
                this.weights = weights;
                itemDict = new Dictionary<PromotionRuleConfiguration, int>(items.Count);

                for (int i = 0; i < items.Count; i++)
                {
                    // Indices are captured before items.Sort reorders the list, so ties fall back
                    // to the order the promotions had on entry.
                    itemDict[items[i]] = i;
                }

            }

            public int Compare(PromotionRuleConfiguration l, PromotionRuleConfiguration r)
            {
                decimal lWeight = weights[l];
                decimal rWeight = weights[r];
                // Negating CompareTo makes the order descending: weight 5 sorts before weight 3.
                int cmp = -1 * lWeight.CompareTo(rWeight);
                if(cmp == 0)
                {
                    cmp = itemDict[l] - itemDict[r];
                }
                return cmp;
            }
        }

        public PromotionGiftRule()
        {
        }

        /// <summary>
        /// Registers this rule instance with the shared DiscountRegistrator so the discount
        /// pipeline can find it.
        /// </summary>
        public override void init()
        {
            DiscountRegistrator.Instance.addRule(this);
        }

        /// <returns> the discount type </returns>
        public override DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.PROMOTION_GIFT;
        }

        /// <summary>
        ///  加载促销计划
        /// </summary>
        public override List<PromotionRuleConfiguration> loadPromotions(int? userId, DateTime? date, long? promotionCouponUid)
        {
            // The provider returns PromotionGift instances filtered by user, date and coupon uid.
            // They are cast up to the base configuration type the handler works with.
            IList<PromotionGift> temp = DataProviderManager.DataProvider.getPromotionGifts(userId, date, promotionCouponUid);
            return temp.Cast<PromotionRuleConfiguration>().ToList();
        }

        /// <summary>
        /// Wraps the promotion in a PROMOTION_GIFT model, cloning it when asked; doPromotionGift
        /// asks, so each applied group holds its own copy. When EnjoyCustomerDiscount is set, a
        /// CUSTOMER_DISCOUNT model is combined into the group, and basketItemsEnjoyDiscountModel
        /// later judges eligibility against the pair.
        /// </summary>
        public override DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context, PromotionRuleConfiguration promotion, bool clonePromotion = false)
        {
            DiscountModel discountModel = new DiscountModel(getDiscountModelType(), clonePromotion ? promotion.Clone<PromotionGift>() : promotion);
            DiscountCompositeGroup group = new DiscountCompositeGroup(discountModel);
            if (promotion.PromotionRule.EnjoyCustomerDiscount)
            {
                group.addCombinedDiscountModel(new DiscountModel(DiscountModelType.CUSTOMER_DISCOUNT));
            }
            return group;
        }

        /// <summary>
        /// Returns whether at least one round matched. With DoPromotion false it is a probe: it
        /// stops at the first match and changes no quantities. With DoPromotion true it keeps
        /// matching up to stackableTimes, reducing usable quantities as it goes, then splits and
        /// discounts the matched items. Either way the sort, the context build and the on-failure
        /// reason recording run.
        /// </summary>
        public override bool tryDoPromotion(DiscountPretreatorContext pretreatorContext)
        {
            DiscountContext context = pretreatorContext.DiscountContext;
            DiscountResult result = pretreatorContext.DiscountResult;

            PromotionGift promotion = pretreatorContext.PromotionRule as PromotionGift;
            List<BasketItem> basketItems = pretreatorContext.BasketItems;
            ExpectedMatchingRuleItem expectedRuleItem = pretreatorContext.ExpectedRuleItem;
            int stackableTimes = pretreatorContext.StackableTimes;

            // Sorting comes first because the matchers walk the candidate lists front to back or
            // back to front, so this order decides which items are given away and which are
            // required.
            sortBasketItems(context, result, promotion, basketItems);

            // The context's lists are built once per call and shrink through removeItem as rounds
            // consume items.
            GiftContext giftContext = buildGiftContext(context, promotion, basketItems);
            List<ExpectedMatchingBindItem> expectSelects = new List<ExpectedMatchingBindItem>();
            List<PromotionGiftMatch> matchs = new List<PromotionGiftMatch>();
            for (int i = 0; i < stackableTimes; i++)
            {
                // Returns null when there is no expected rule item. Otherwise it returns the first
                // bind item not yet tried that still has room for more matches, which then limits
                // which items this round may use.
                ExpectedMatchingBindItem expectSelect = matchOneExpectBindItem(matchs, expectedRuleItem, expectSelects);
                // Each round describes one application of the promotion, so its quantity is 1;
                // merging adds these up.
                PromotionGiftMatch match = new PromotionGiftMatch(promotion, 1, expectSelect);
                if (tryMatchPromotionGift(context, match, giftContext, expectSelect))
                {
                    if (pretreatorContext.DoPromotion)
                    {
                        // mergeMatch also lowers the matched items' UsableQuantity, so the next
                        // round's getUsableQuantity sees only what is left.
                        mergeMatch(matchs, match, giftContext);
                    }
                    else
                    {
                        // A probe only needs to know that one application fits, so it records the
                        // match and stops without consuming quantities.
                        matchs.Add(match);
                        break;
                    }
                }
                else
                {
                    if (expectSelect != null)
                    {
                        // A failed bind item is remembered so the next round's
                        // matchOneExpectBindItem skips it and tries the next group. A failure
                        // still uses up one of the stackableTimes rounds.
                        expectSelects.Add(expectSelect);
                    }
                    else
                    {
                        // Without a bind item to vary, nothing changed since the failed round, so
                        // another attempt could not succeed.
                        break;
                    }
                }
            }

            bool matched = matchs.Count > 0;

            if (matched)
            {
                // Because isMergeMatch always returns true, mergeMatch keeps at most one entry in
                // matchs, so this loop handles a single merged match whose Quantity is the number
                // of successful rounds.
                if (pretreatorContext.DoPromotion)
                {
                    // 切分购物车
                    foreach (var match in matchs)
                    {
                        // 切分购物车
                        splitAvailableBasketItems(pretreatorContext, match);

                        doPromotionGift(context, result, match, expectedRuleItem);
                    }
                }
            }
            else
            {
                // When no round matched, the promotion is recorded as failing on basket items.
                result.HandlerContext.addPromotionReason(result, new PromotionReason(promotion, PromotionReasonType.BasketItem));
            }

            return matched;
        }

        /// <summary>
        ///  匹配购物车商品条件并未其排序
        /// </summary>
        private void sortBasketItems(DiscountContext context, DiscountResult result, PromotionGift promotion, List<BasketItem> basketItems)
        {
            // The money-based order is used only when Mode is SAME_ITEM and both quorum quantities
            // are set, which is the OPTION scheme when no selection rules exist; it ranks whole
            // products by total money. Everything else uses the handler's ascending sort.
            if (promotion.Mode == MODE_SAME_ITEM && promotion.GiftItemsQuorumQuantity != null && promotion.RequireItemsQuorumQuantity != null)
            {
                basketItems.Sort(new BasketItemMoneyComparator(result.DiscountBasketItems, basketItems));
            }
            else
            {
                result.HandlerContext.SortCalculator.sort(basketItems, BasketItemSortType.ASC);
            }
        }

        /// <summary>
        ///  从购物车中挑选匹配赠送指定商品促销计划中要求的需求条件的购物车商品
        /// </summary>
        private ExpectedMatchingBindItem matchOneExpectBindItem(List<PromotionGiftMatch> matchs, ExpectedMatchingRuleItem expectedRuleItem, List<ExpectedMatchingBindItem> expectSelects)
        {
            // Walks the bind items in order and returns the first one not already tried whose
            // MatchCount exceeds the quantity that earlier matches recorded for it. For example,
            // MatchCount 2 with 1 recorded selects it; with 2 recorded it is skipped.
            if (expectedRuleItem == null)
            {
                return null;
            }

            // Totals per bind item what every match in matchs has recorded in its
            // ExpectedItemDict.
            Dictionary<ExpectedMatchingBindItem, int> expectedItemCountDict = new Dictionary<ExpectedMatchingBindItem, int>();
            foreach (PromotionGiftMatch match in matchs)
            {
                foreach (var pair in match.ExpectedItemDict)
                {
                    int count;
                    // A missing key leaves count at 0, so the first occurrence starts the total
                    // from zero.
                    expectedItemCountDict.TryGetValue(pair.Key, out count);
                    expectedItemCountDict[pair.Key] = count + pair.Value;
                }
            }
            foreach (var bindItem in expectedRuleItem.BindItems)
            {
                if (expectSelects.Contains(bindItem))
                {
                    // 已经尝试该项匹配
                    continue;
                }

                int quantity;
                if (!expectedItemCountDict.TryGetValue(bindItem, out quantity))
                {
                    // 匹配数量为 0 时，直接返回，选择该预期商品资格组
                    return bindItem;
                }

                // 匹配数量大于 0 时，判断预期商品资格组中商品数量是否大于已经匹配的数量，
                // 如果大于，则选择该预期商品资格组，否则不选择该资格组集合
                if (bindItem.MatchCount > quantity)
                {
                    return bindItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Folds tgMatch into the first existing match, or appends it when matchs is empty.
        /// handleUsableQuantity is given tgMatch rather than the merged match, so each round's
        /// units are subtracted once, not again with earlier rounds' totals.
        /// </summary>
        private void mergeMatch(List<PromotionGiftMatch> matchs, PromotionGiftMatch tgMatch, GiftContext giftContext)
        {
            bool mergeSucc = false;
            foreach (PromotionGiftMatch match in matchs)
            {
                if (isMergeMatch(match, tgMatch))
                {
                    doMergeMatch(match, tgMatch);
                    mergeSucc = true;
                    break;
                }
            }

            if (!mergeSucc)
            {
                matchs.Add(tgMatch);
            }

            handleUsableQuantity(tgMatch, giftContext);
        }

        /// <summary>
        ///  减少可用量
        /// </summary>
        private void handleUsableQuantity(PromotionGiftMatch match, GiftContext giftContext)
        {
            foreach (var pair in match.GiftDict)
            {
                BasketItem basketItem = pair.Key;
                basketItem.UsableQuantity -= pair.Value;
                if (basketItem.UsableQuantity == 0)
                {
                    giftContext.removeItem(basketItem);
                }
            }

            foreach (var pair in match.RequireDict)
            {
                BasketItem basketItem = pair.Key;
                basketItem.UsableQuantity -= pair.Value;
                if (basketItem.UsableQuantity == 0)
                {
                    giftContext.removeItem(basketItem);
                }
            }
        }

        /// <summary>
        /// Adds the round's application count and its gift, require and expected-bind quantities
        /// into the merged match, relying on the add methods to combine repeated keys.
        /// </summary>
        private void doMergeMatch(PromotionGiftMatch match, PromotionGiftMatch tgMatch)
        {
            match.addQuantity(tgMatch.Quantity);

            foreach (var pair in tgMatch.GiftDict)
            {
                match.addGift(pair.Key, pair.Value);
            }
            foreach (var pair in tgMatch.RequireDict)
            {
                match.addRequire(pair.Key, pair.Value);
            }
            foreach (var pair in tgMatch.ExpectedItemDict)
            {
                match.addExpectBindItem(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Always true, so in both tryDoPromotion and buildPromotion every successful round merges
        /// into the first match.
        /// </summary>
        private bool isMergeMatch(PromotionGiftMatch match, PromotionGiftMatch tgMatch)
        {
            // 所有赠品范围中的商品都可以作为条件更需，不依据条件更需的关联关系进行合并了。

            return true;
        }

        /// <summary>
        ///  切分购物车中可用的购物车商品
        /// </summary>
        private void splitAvailableBasketItems(DiscountPretreatorContext pretreatorContext, PromotionGiftMatch promotionGiftMatch)
        {
            //切分更需
            Dictionary<BasketItem, decimal> requireBasketItems = new Dictionary<BasketItem, decimal>();
            // Each require entry is split off its item at the matched quantity (the flag is true
            // here and false for gifts) and moved to the context's target. The dictionary is
            // rebuilt keyed by the split item, with the split item's own Quantity as the value.
            foreach (var pair in promotionGiftMatch.RequireDict)
            {
                BasketItem basketItem = pair.Key;
                decimal quantity = pair.Value;
                BasketItem newBasketItem = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItem, quantity, true);
                requireBasketItems[newBasketItem] = newBasketItem.Quantity;
                pretreatorContext.moveToTrg(newBasketItem);
            }
            // The require entries are split before the gift entries. An item present in both
            // dictionaries is split twice, the second time from what the first split left.
            promotionGiftMatch.RequireDict = requireBasketItems;

            // 切分赠品
            Dictionary<BasketItem, decimal> giftBasketItems = new Dictionary<BasketItem, decimal>();
            foreach (var pair in promotionGiftMatch.GiftDict)
            {
                BasketItem basketItem = pair.Key;
                decimal quantity = pair.Value;
                BasketItem newBasketItem = BasketItemUtil.splitBasketItem(pretreatorContext.DiscountResult, basketItem, quantity, false);
                giftBasketItems[newBasketItem] = newBasketItem.Quantity;
                pretreatorContext.moveToTrg(newBasketItem);
            }
            promotionGiftMatch.GiftDict = giftBasketItems;
        }

        /// <summary>
        /// Without a coupon the limit is LimitTimes, or int.MaxValue when unset. A gift coupon
        /// replaces that: coupons held times couponToTimes, for example 3 coupons at 2 times each
        /// give 6. Unlimited couponToTimes stays int.MaxValue, and holding no coupon gives 0, so
        /// tryDoPromotion runs no rounds.
        /// </summary>
        public override int getStackableTimes(DiscountContext context, DiscountResult result, PromotionRuleConfiguration item, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionGift gift = (PromotionGift)item;
            int stackableTimes = gift.LimitTimes ?? int.MaxValue;

            // 赠品兑换券
            if (gift.isOpenPromotionCoupon())
            {
                int couponSize = context.DiscountCredential.getCouponSize(gift.PromotionCoupon.Uid);
                if (couponSize > 0)
                {
                    stackableTimes = gift.couponToTimes() == int.MaxValue ? int.MaxValue : (couponSize * gift.couponToTimes());
                }
                else
                {
                    stackableTimes = 0;
                }
            }

            return stackableTimes;
        }

        /// <summary>
        ///  对指定商品赠送进行商品折扣处理
        /// </summary>
        private void doPromotionGift(DiscountContext context, DiscountResult result, PromotionGiftMatch promotionGiftMatch, ExpectedMatchingRuleItem expectedRuleItem)
        {
            DiscountCompositeGroup discountCompositeGroup = initDiscountCompositeGroup(context, promotionGiftMatch.Promotion, true);
            discountCompositeGroup.addUseCount(promotionGiftMatch.Quantity);

            if (expectedRuleItem != null)
            {
                // 赋予促销预期匹配信息
                discountCompositeGroup.addExpectedRuleItem(new ExpectedMatchedRuleItem(expectedRuleItem, promotionGiftMatch.Quantity));
            }

            // Required items get their composites before gift items. Both read their prices
            // through the same group model.
            processNoneBasketItemDiscount(context, result, promotionGiftMatch.Promotion, discountCompositeGroup, promotionGiftMatch.RequireDict);
            processGiftBasketItemDiscount(context, result, promotionGiftMatch.Promotion, discountCompositeGroup, promotionGiftMatch.GiftDict);
            result.addDiscountCompositeGroup(discountCompositeGroup);
        }

        /// <summary>
        ///  对赠品的购物车商品进行折扣优惠处理
        /// </summary>
        private void processGiftBasketItemDiscount(DiscountContext context, DiscountResult result, PromotionGift promotion, DiscountCompositeGroup discountCompositeGroup, Dictionary<BasketItem, decimal> giftBasketItems)
        {
            // Each gift item gets a PROMOTION_GIFT composite covering its whole Quantity. After
            // the split that equals the given quantity. DiscountPrice and DiscountMoney hold the
            // item's total price and money in Enjoy_Promotion mode under this group, the
            // credential fields repeat them, and Discount is 0.
            foreach (var kvp in giftBasketItems)
            {
                BasketItem basketItem = kvp.Key;
                decimal discountPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                decimal discountMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
                discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
                discountComposite.CalculateType = CalculateType.Discount;
                discountComposite.DiscountType = DiscountType.PROMOTION_GIFT;
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.DiscountPrice = discountPrice;
                discountComposite.Discount = 0;
                discountComposite.DiscountMoney = discountMoney;
                discountComposite.CredentialPrice = discountPrice;
                discountComposite.CredentialMoney = discountMoney;
                basketItem.addDiscountComposite(discountComposite);
            }
        }

        /// <summary>
        ///  对更需条件购物车商品进行折扣优惠处理
        /// </summary>
        private void processNoneBasketItemDiscount(DiscountContext context, DiscountResult result, PromotionGift promotion, DiscountCompositeGroup discountCompositeGroup, Dictionary<BasketItem, decimal> requireBasketItems)
        {
            // Each required item gets a composite with DiscountType NONE, CalculateType Money,
            // zero DiscountPrice and DiscountMoney, and Discount 100. Its computed price and money
            // are kept only in the credential fields.
            foreach (var kvp in requireBasketItems)
            {
                BasketItem basketItem = kvp.Key;
                decimal discountPrice = basketItem.getTotalPrice(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                decimal discountMoney = basketItem.getTotalMoney(discountCompositeGroup.DiscountModel, DiscountMode.Enjoy_Promotion);
                DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, basketItem);
                discountComposite.DiscountMode = DiscountMode.Enjoy_Promotion;
                discountComposite.CalculateType = CalculateType.Money;
                discountComposite.DiscountType = DiscountType.NONE;
                discountComposite.Quantity = basketItem.Quantity;
                discountComposite.DiscountPrice = 0;
                discountComposite.Discount = 100;
                discountComposite.DiscountMoney = 0;
                discountComposite.CredentialPrice = discountPrice;
                discountComposite.CredentialMoney = discountMoney;
                basketItem.addDiscountComposite(discountComposite);
            }
        }

        /// <summary>
        /// Sorts the candidate promotions in place by weight, highest first, as done by
        /// PromotionGiftComparator.
        /// </summary>
        public override void sortPromotions(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            IDictionary<PromotionRuleConfiguration, decimal> weights = getSortPromotionRuleWeight(items);
            items.Sort(new PromotionGiftComparator(context, items, weights));
        }

        /// <summary>
        /// 最低购买数量 
        /// RequireItemsQuorumQuantity -- 更需指定商品总数量
        /// GiftItemsQuorumQuantity -- 赠送指定商品数量，可用选择的商品的总数量
        /// </summary>
        private IDictionary<PromotionRuleConfiguration, decimal> getSortPromotionRuleWeight(List<PromotionRuleConfiguration> items)
        {
            IDictionary<PromotionRuleConfiguration, decimal> dictionary = new Dictionary<PromotionRuleConfiguration, decimal>();
            foreach (PromotionRuleConfiguration item in items)
            {
                PromotionGift gift = item as PromotionGift;
                decimal? weight = gift.MinRequireQuantity;
                if (weight == null)
                {
                    weight = decimal.MaxValue;
                }

                if (gift.RequireItemsQuorumQuantity != null)
                {
                    weight = gift.RequireItemsQuorumQuantity.Value;
                }

                dictionary[item] = weight.Value;
            }
            return dictionary;
        }

        /// <summary>
        /// Runs one round of matching with the scheme chosen in buildGiftContext.
        /// </summary>
        private bool tryMatchPromotionGift(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            if (giftContext.Type == GIFT_TYPE_SELECTION)
            {
                return tryMatchPromotionGiftWithSelectionRuleUid(context, match, giftContext, select);
            }
            else if (giftContext.Type == GIFT_TYPE_OPTION)
            {
                return tryMatchPromotionGiftWithOptionQuantity(context, match, giftContext, select);
            }
            else
            {
                return tryMatchPromotionGiftQuantity(context, match, giftContext, select);
            }
        }

        /// <summary>
        /// Both selection lists must be non-empty. Gifts are matched before requirements, so the
        /// require step only sees what the gifts left, because getUsableQuantity subtracts what
        /// this match already holds for an item.
        /// </summary>
        private bool tryMatchPromotionGiftWithSelectionRuleUid(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            if (giftContext.ItemGiftWithSelect.Count <= 0 || giftContext.ItemRequireWithSelect.Count <= 0)
            {
                return false;
            }

            // 匹配赠送指定商品
            if (!matchGiftSelectionAndCounts(match, giftContext, select))
            {
                return false;
            }

            // 匹配更需条件
            if (!matchRequireSelectionAndCounts(match, giftContext, select))
            {
                return false;
            }

            return hasMatchQuantity(match);
        }

        /// <summary>
        /// Loads the require selection rule, cached on the promotion, and keeps only the items it
        /// selects. filterBasketItems, isInScope and buildGiftContext share this.
        /// </summary>
        private List<BasketItem> filterBasketItemsWithRequireSelectionAndCounts(DiscountContext context, PromotionGift promotion, List<BasketItem> availableBasketItems)
        {
            PromotionProductSelectionRule rule = getRequireSelectionRule(context, promotion);
            return PromotionProductSelectionFilter.filter(availableBasketItems, rule, promotion);
        }

        /// <summary>
        /// Same as the require filter but with the gift selection rule.
        /// </summary>
        private List<BasketItem> filterBasketItemsWithGiftSelectionAndCounts(DiscountContext context, PromotionGift promotion, List<BasketItem> availableBasketItems)
        {
            PromotionProductSelectionRule rule = getGiftSelectionRule(context, promotion);
            return PromotionProductSelectionFilter.filter(availableBasketItems, rule, promotion);
        }

        // 匹配条件更需
        private bool matchRequireSelectionAndCounts(PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            // The gift list is read only to tell which require candidates are also gift
            // candidates.
            List<BasketItem> giftBasketItems = giftContext.ItemGiftWithSelect; // action
            List<BasketItem> requireBasketItems = giftContext.ItemRequireWithSelect;


            // 所有的商品都可以作为条件更需指定商品
            giftContext.NeedResource = (decimal)match.Promotion.RequireSelectionQuantity;
            giftContext.ProductUids = new List<long>();
            // First pass, walking from the end of the list, uses only items that cannot be given
            // away, so shared items stay free for gifts as long as possible.
            for (int i = requireBasketItems.Count - 1; i >= 0; i--)
            {
                BasketItem currBasketItem = requireBasketItems[i];
                // 排除赠送指定商品与条件更需的商品交集
                if (giftBasketItems.Contains(currBasketItem))
                {
                    continue;
                }

                if (doMatchRequireSelectionAndCounts(match, giftContext, select, currBasketItem))
                {
                    return true;
                }
            }

            // In SAME_ITEM mode doMatchRequireSelectionAndCounts never returns true, so completion
            // is detected here once the count of distinct products reaches zero.
            if (giftContext.NeedResource.CompareTo(0) <= 0)
            {
                return true;
            }

            // 将赠送的商品项视为匹配项
            for (int i = requireBasketItems.Count - 1; i >= 0; i--)
            {
                BasketItem currBasketItem = requireBasketItems[i];

                if (!giftBasketItems.Contains(currBasketItem))
                {
                    continue;
                }
                if (doMatchRequireSelectionAndCounts(match, giftContext, select, currBasketItem))
                {
                    return true;
                }
            }

            // Same completion check after the fallback pass. Reaching here with need left means
            // the round fails, though the partial requires stay in the discarded match.
            if (giftContext.NeedResource.CompareTo(0) <= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 更需条件多选组合匹配
        /// </summary>
        private bool doMatchRequireSelectionAndCounts(PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select, BasketItem requireBasketItem)
        {
            // Returns true only when this item completes the requirement in CALCULATE_CONSUMPTION
            // or unit mode; SAME_ITEM mode leaves completion to the caller's checks. An item with
            // nothing usable is skipped.
            decimal quantity = getUsableQuantity(requireBasketItem, match, select, EnjoyPromotionType.Normal);
            if (quantity == 0)
            {
                return false;
            }

            // SAME_ITEM counts distinct product uids. Each new uid uses one from NeedResource;
            // once the count is spent, new uids are refused, but further items of already counted
            // uids are still added with all their usable quantity. For example, with need 2 and
            // items of A, B and C in walk order, C is refused.
            if (giftContext.Mode == MODE_SAME_ITEM)
            {
                if (!giftContext.ProductUids.Contains(requireBasketItem.ProductUid))
                {
                    if (giftContext.NeedResource.CompareTo(0) <= 0)
                    {
                        return false;
                    }
                    giftContext.ProductUids.Add(requireBasketItem.ProductUid);
                    giftContext.NeedResource -= (decimal)1;
                }
                match.addRequire(requireBasketItem, quantity);
            }
            else if (giftContext.Mode == MODE_CALCULATE_CONSUMPTION)
            {
                // Money mode takes just enough units to cover the remaining amount, rounded up at
                // the item's quantity precision. For example, need 100 and price 30 for whole
                // units gives ceiling(3.33) = 4; with 5 usable it takes 4 and need becomes -20, so
                // the requirement may be overpaid. A zero price makes the division throw.
                decimal? _productPrice = requireBasketItem.getTotalPrice(null);
                decimal _maxQuantity = NumberUtil.ceiling(giftContext.NeedResource / _productPrice, NumberUtil.getDecimalDigit(requireBasketItem.Quantity));
                quantity = Math.Min(quantity, _maxQuantity);
                giftContext.NeedResource -= _productPrice.Value * quantity;
                match.addRequire(requireBasketItem, quantity);
                if (giftContext.NeedResource <= 0)
                {
                    return true;
                }
            }
            else
            {
                // Unit mode takes at most the remaining need, so NeedResource ends at exactly 0
                // when satisfied.
                quantity = Math.Min(quantity, giftContext.NeedResource);
                giftContext.NeedResource -= quantity;
                match.addRequire(requireBasketItem, quantity);
                if (giftContext.NeedResource == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定赠送商品选择组合匹配
        /// </summary>
        private bool matchGiftSelectionAndCounts(PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            // The require list is read only to rank gift candidates: items that are not also
            // requirements are given first.
            List<BasketItem> giftBasketItems = giftContext.ItemGiftWithSelect; // action
            List<BasketItem> requireBasketItems = giftContext.ItemRequireWithSelect;
            // GiftSelectionQuantity must be set; .Value throws otherwise. For example, need 3: a
            // gift-only item with 2 usable gives 2, then a shared item with 5 usable gives 1 and
            // the round succeeds.
            decimal? needResource = match.Promotion.GiftSelectionQuantity;
            // 1. 优先查找非条件更需商品(不重复赠送条件更需商品)
            foreach (BasketItem giftBasketItem in giftBasketItems)
            {
                // 排除赠送指定商品与条件更需的商品交集
                if (requireBasketItems.Contains(giftBasketItem))
                {
                    continue;
                }

                decimal quantity = getUsableQuantity(giftBasketItem, match, select, EnjoyPromotionType.Promotion);
                if (quantity == 0)
                {
                    continue;
                }
                quantity = Math.Min(quantity, needResource.Value);
                needResource -= quantity;
                match.addGift(giftBasketItem, quantity);
                // Success needs the requirement to reach exactly zero; each take is capped at the
                // remaining need, so it cannot go below.
                if (needResource == 0)
                {
                    return true;
                }
            }

            // 2. 优先查找条件更需商品(重复赠送条件更需商品)
            foreach (BasketItem giftBasketItem in giftBasketItems)
            {
                // 如果不包含，则表示条件更需商品已经处理过了，避免重复赠送
                if (!requireBasketItems.Contains(giftBasketItem))
                {
                    continue;
                }

                decimal quantity = getUsableQuantity(giftBasketItem, match, select, EnjoyPromotionType.Promotion);
                if (quantity == 0)
                {
                    continue;
                }
                quantity = Math.Min(quantity, needResource.Value);
                needResource -= quantity;
                match.addGift(giftBasketItem, quantity);
                if (needResource == 0)
                {
                    return true;
                }
            }
            // Gifts fell short. The partial gifts stay in this round's match, which the caller
            // then discards.
            return false;
        }

        /// <summary>
        /// 查找促销符合的商品，匹配规则是否符合
        /// </summary>
        private bool tryMatchPromotionGiftQuantity(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            if (giftContext.ItemWithFixed.Count <= 0)
            {
                return false;
            }

            // 匹配赠送指定商品
            if (!matchPromotionGiftQuantity(match, giftContext.ItemWithFixed, select))
            {
                return false;
            }

            // 匹配购买要求
            if (!matchPromotionRequireQuantity(match, giftContext.ItemWithFixed, select))
            {
                return false;
            }

            return hasMatchQuantity(match);
        }

        /// <summary>
        /// 是否有匹配到结果
        /// </summary>
        private bool hasMatchQuantity(PromotionGiftMatch promotionGiftMatch)
        {
            // A round counts as matched when it holds any gift or any required item.
            return promotionGiftMatch.RequireDict.Count > 0 || promotionGiftMatch.GiftDict.Count > 0;
        }

        /// <summary>
        /// For every product in RequireItems, takes usable units from that product's items in list
        /// order until its quantity is met. Any product left short fails the round. For example, a
        /// requirement of A:2 with A items having 1 and 3 usable takes 1 from each.
        /// </summary>
        private bool matchPromotionRequireQuantity(PromotionGiftMatch match, Dictionary<long, List<BasketItem>> groupItems, ExpectedMatchingBindItem select)
        {
            PromotionGift promotion = match.Promotion;
            foreach (KeyValuePair<long, decimal> pair in promotion.RequireItems)
            {
                long productUid = pair.Key;
                decimal quantity = pair.Value;
                List<BasketItem> items;
                if (groupItems.TryGetValue(productUid, out items))
                {
                    foreach (BasketItem item in items)
                    {
                        // Groups are keyed by ProductUid, so this only guards the grouping.
                        if (item.ProductUid != productUid)
                        {// 固定数量的应该不会出现
                            continue;
                        }

                        // Usable excludes what this match already gave away from the same item, so
                        // gift and require units never overlap.
                        decimal matchQtyCount = getUsableQuantity(item, match, select, EnjoyPromotionType.Normal);
                        if (matchQtyCount.CompareTo(0) <= 0)
                        {
                            continue;
                        }

                        if (quantity.CompareTo(matchQtyCount) < 0)
                        {
                            matchQtyCount = quantity;
                        }
                        match.addRequire(item, matchQtyCount);
                        quantity -= matchQtyCount;
                        
                        if (quantity.CompareTo(0) <= 0)
                        {
                            break;
                        }
                    }
                }

                if (quantity.CompareTo(0) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as the require matcher but over GiftItems, adding gifts. Any gift product left
        /// short fails the round before requirements are checked.
        /// </summary>
        private bool matchPromotionGiftQuantity(PromotionGiftMatch match, Dictionary<long, List<BasketItem>> groupItems, ExpectedMatchingBindItem select)
        {
            PromotionGift promotion = match.Promotion;
            foreach (KeyValuePair<long, decimal> pair in promotion.GiftItems)
            {
                long productUid = pair.Key;
                decimal quantity = pair.Value;
                List<BasketItem> items;
                if (groupItems.TryGetValue(productUid, out items))
                {
                    foreach (BasketItem item in items)
                    {
                        if (item.ProductUid != productUid)
                        {
                            continue;
                        }

                        decimal giftQuantity = getUsableQuantity(item, match, select, EnjoyPromotionType.Promotion);
                        if (giftQuantity.CompareTo(0) <= 0)
                        {
                            continue;
                        }

                        if (quantity.CompareTo(giftQuantity) < 0) // condition
                        {
                            giftQuantity = quantity;
                        }
                        match.addGift(item, giftQuantity);
                        quantity -= giftQuantity;
                        
                        if (quantity.CompareTo(0) <= 0)
                        {
                            break;
                        }
                    }
                }

                if (quantity.CompareTo(0) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 查找促销符合的商品，匹配规则是否符合
        /// </summary>
        private bool tryMatchPromotionGiftWithOptionQuantity(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            if (giftContext.ItemWithLowest.Count <= 0)
            {
                return false;
            }

            // 匹配赠送指定商品
            if (!matchPromotionGiftWithOptionQuantity(match, giftContext, select))
            {
                return false;
            }

            // 匹配购买要求
            if (!matchPromotionRequireWithOptionQuantity(match, giftContext, select))
            {
                return false;
            }


            return hasMatchQuantity(match);
        }

        /// <summary>
        /// Candidates for the option scheme: items chosen by the require selection rule when one is
        /// set, else items whose uid is a RequireItems key, else none.
        /// </summary>
        private List<BasketItem> getPromotionWithOptionBasketItems(DiscountContext context, PromotionGift promotion, List<BasketItem> basketItems)
        {
            IDictionary<long, decimal> requireItems = promotion.RequireItems;
            if (promotion.RequireSelectionRuleUid != null)
            {
                PromotionProductSelectionRule rule = getRequireSelectionRule(context, promotion);
                return PromotionProductSelectionFilter.filter(basketItems, rule, promotion);
            }
            else if (requireItems.Count > 0)
            {
                return basketItems.Where(it => requireItems.ContainsKey(it.ProductUid)).ToList();
            }
            else
            {
                return new List<BasketItem>();
            }
        }

        /// <summary>
        /// 购买要求的数量
        /// </summary>
        private bool matchPromotionRequireWithOptionQuantity(PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            PromotionGift promotion = match.Promotion;
            List<BasketItem> requireBasketItems = giftContext.ItemWithLowest;
            List<long> productUids = new List<long>();
            // Subtraction binds tighter than ??, so this is (RequireItemsQuorumQuantity -
            // GiftItemsQuorumQuantity), or 0 if either is null. For example, 5 and 2 require 3
            // more beyond the gifts.
            decimal quantity = promotion.RequireItemsQuorumQuantity - promotion.GiftItemsQuorumQuantity ?? 0;
            // Walks from the end of the list, the opposite end from the gifts.
            for (int i = requireBasketItems.Count - 1; i >= 0; i--)
            {
                BasketItem basketItem = requireBasketItems[i];
                decimal matchQuantity = getUsableQuantity(basketItem, match, select, EnjoyPromotionType.Normal);
                if (matchQuantity.CompareTo(0) <= 0)
                {
                    continue;
                }
                // Quantity mode takes units up to the remaining need. For example, need 3 with 2
                // usable on the last item and 4 on the one before takes 2, then 1.
                if (giftContext.Mode == MODE_QUANTITY)
                {
                    if (quantity.CompareTo(matchQuantity) < 0)
                    {
                        matchQuantity = quantity;
                    }

                    quantity -= matchQuantity;
                    match.addRequire(basketItem, matchQuantity);
                    if (quantity.CompareTo(0) <= 0)
                    {
                        break;
                    }
                }
                else
                {
                    // Other modes count distinct product uids. A new uid uses one from the need,
                    // and the item is added with all its usable quantity; once the need is spent,
                    // only items of already counted uids are added.
                    if (!productUids.Contains(basketItem.ProductUid))
                    {
                        if (quantity.CompareTo(0) <= 0)
                        {
                            continue;
                        }
                        productUids.Add(basketItem.ProductUid);
                        quantity -= (decimal)1;
                    }

                    match.addRequire(basketItem, matchQuantity);
                }
            }
            if (quantity.CompareTo(0) <= 0)
            {
                return true;
            }

            return false;
        }

        private bool matchPromotionGiftWithOptionQuantity(PromotionGiftMatch match, GiftContext giftContext, ExpectedMatchingBindItem select)
        {
            PromotionGift promotion = match.Promotion;
            List<BasketItem> requireBasketItems = giftContext.ItemWithLowest;
            List<long> productUids = new List<long>();
            // A null GiftItemsQuorumQuantity counts as 0. The walk runs front to back, so the
            // lowest-ranked candidates are given away first.
            decimal quantity = promotion.GiftItemsQuorumQuantity.GetValueOrDefault();
            for (int i = 0; i < requireBasketItems.Count; i++)
            {
                BasketItem basketItem = requireBasketItems[i];
                decimal matchQuantity = getUsableQuantity(basketItem, match, select, EnjoyPromotionType.Promotion);
                if (matchQuantity.CompareTo(0) <= 0)
                {
                    continue;
                }
                // Quantity mode caps each take at the remaining gift count and stops once it is
                // reached.
                if (giftContext.Mode == MODE_QUANTITY)
                {
                    if (quantity.CompareTo(matchQuantity) < 0)
                    {
                        matchQuantity = quantity;
                    }

                    quantity -= matchQuantity;
                    match.addGift(basketItem, matchQuantity);
                    if (quantity.CompareTo(0) <= 0)
                    {
                        break;
                    }
                }
                else
                {
                    // Other modes count distinct products, as in the require side, and add each
                    // counted product's items with all their usable quantity.
                    if (!productUids.Contains(basketItem.ProductUid))
                    {
                        if (quantity.CompareTo(0) <= 0)
                        {
                            continue;
                        }
                        productUids.Add(basketItem.ProductUid);
                        quantity -= (decimal)1;
                    }
                    match.addGift(basketItem, matchQuantity);
                }
            }

            if (quantity.CompareTo(0) <= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When the expected bind item lists items of this kind, only those items are usable,
        /// limited to what the bind item still allows after this match's earlier picks. For
        /// example, expected 2 with 1 already taken and 5 generally usable gives 1. Otherwise the
        /// general usable quantity applies.
        /// </summary>
        private decimal getUsableQuantity(BasketItem basketItem, PromotionGiftMatch match, ExpectedMatchingBindItem select, EnjoyPromotionType type)
        {
            if (select != null && select.getItemCount(type) > 0)
            {
                ExpectedMatchingBasketItem expectedMatchingBasketItem;
                if (!select.TryGetItem(basketItem, out expectedMatchingBasketItem, type))
                {
                    return 0;
                }

                decimal expectedQty = expectedMatchingBasketItem.Quantity - match.getMatchQuantity(expectedMatchingBasketItem);
                decimal quantity = getUsableQuantity(basketItem, match);
                return Math.Min(expectedQty, quantity);
            }
            else
            {
                return getUsableQuantity(basketItem, match);
            }
        }

        /// <returns> The usable quantity </returns>
        private decimal getUsableQuantity(BasketItem basketItem, PromotionGiftMatch match)
        {
            // UsableQuantity already excludes earlier rounds through handleUsableQuantity.
            // Subtracting this match's own holding stops the gift and require steps of one round
            // from claiming the same units.
            decimal quantity = basketItem.UsableQuantity;
            quantity -= match.getMatchQuantity(basketItem);
            return quantity;
        }

        public override void filterPromotionsWithBasket(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionRuleConfiguration> items)
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited. Any promotion
            // with no eligible basket item is removed and its reason recorded.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                PromotionGift item = (PromotionGift)items[i];
                List<BasketItem> basketItems = filterBasketItems(context, handlerContext, item, context.Basket.BasketItems, null);
                if (basketItems.Count == 0)
                {
                    handlerContext.addPromotionReason(new PromotionReason(item, PromotionReasonType.BasketItem));
                    items.RemoveAt(i);
                }
            }
        }

        public override List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, PromotionRuleConfiguration item, List<BasketItem> basketItems, ExpectedMatchingRuleItem expectedItem)
        {
            PromotionGift promotion = (PromotionGift)item;

            // The uncloned group is built only to ask which items may enjoy this promotion's
            // discount models.
            DiscountCompositeGroup group = initDiscountCompositeGroup(context, promotion);

            basketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, group);
            if (basketItems.Count == 0)
            {
                return basketItems;
            }

            // The branches follow buildGiftContext's order. In the selection branch an item is
            // kept when its ProductUid matches any item either rule selected, so every basket item
            // sharing that uid is kept.
            if (promotion.BasketSelectionAndCount != null && promotion.GiftSelectionAndCount != null)
            {
                List<long> productUids = new List<long>();

                productUids.AddRange(filterBasketItemsWithGiftSelectionAndCounts(context, promotion, basketItems).Select(i => i.ProductUid).ToList());
                productUids.AddRange(filterBasketItemsWithRequireSelectionAndCounts(context, promotion, basketItems).Select(i => i.ProductUid).ToList());
                return basketItems.Where(it => productUids.Contains(it.ProductUid)).ToList();
            }
            else if (promotion.GiftItemsQuorumQuantity != null && promotion.RequireItemsQuorumQuantity != null)
            {
                return getPromotionWithOptionBasketItems(context, promotion, basketItems);
            }
            else
            {
                // Fixed scheme: items whose uid appears as a gift or requirement key.
                List<long> productUids = new List<long>();
                productUids.AddRange(promotion.GiftItems.Keys.ToList());
                productUids.AddRange(promotion.RequireItems.Keys.ToList());
                return basketItems.Where(it => productUids.Contains(it.ProductUid)).ToList();
            }
        }

        /// <summary>
        /// Applies the same three-way choice as filterBasketItems to a single item, without the
        /// discount-model eligibility check.
        /// </summary>
        public override bool isInScope(DiscountContext context, PromotionRuleConfiguration item, BasketItem basketItem)
        {
            PromotionGift promotion = (PromotionGift)item;

            if (promotion.BasketSelectionAndCount != null && promotion.GiftSelectionAndCount != null)
            {
                List<BasketItem> basketItems = new List<BasketItem>() { basketItem };
                basketItems = filterBasketItemsWithGiftSelectionAndCounts(context, promotion, basketItems);
                if (basketItems.Count > 0)
                {
                    return true;
                }
                basketItems = filterBasketItemsWithRequireSelectionAndCounts(context, promotion, new List<BasketItem>() { basketItem });
                if (basketItems.Count > 0)
                {
                    return true;
                }
            }
            else if (promotion.GiftItemsQuorumQuantity != null && promotion.RequireItemsQuorumQuantity != null)
            {
                List<BasketItem> basketItems = new List<BasketItem>() { basketItem };
                basketItems = getPromotionWithOptionBasketItems(context, promotion, basketItems);
                if (basketItems.Count > 0)
                {
                    return true;
                }
            }
            else
            {
                IDictionary<long, decimal> giftItems = promotion.GiftItems;
                if (giftItems.ContainsKey(basketItem.ProductUid))
                {
                    return true;
                }

                IDictionary<long, decimal> requireItems = promotion.RequireItems;
                if (requireItems.ContainsKey(basketItem.ProductUid))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Describes the products the promotion can touch: both rules' scopes for the selection
        /// scheme; the require rule or RequireItems keys for the option scheme; otherwise all gift
        /// and requirement uids.
        /// </summary>
        public override PromotionProductScope getProductScope(DiscountContext context, PromotionRuleConfiguration promotion)
        {
            PromotionGift promotionGift = (PromotionGift)promotion;
            PromotionProductScope productScope = new PromotionProductScope(promotionGift);

            if (promotionGift.BasketSelectionAndCount != null && promotionGift.GiftSelectionAndCount != null)
            {
                PromotionProductSelectionRule giftRule = getGiftSelectionRule(context, promotionGift);
                PromotionProductSelectionFilter.buildProductScope(productScope, giftRule);

                PromotionProductSelectionRule requireRule = getRequireSelectionRule(context, promotionGift);
                PromotionProductSelectionFilter.buildProductScope(productScope, requireRule);
            }
            else if (promotionGift.GiftItemsQuorumQuantity != null && promotionGift.RequireItemsQuorumQuantity != null)
            {
                IDictionary<long, decimal> requireItems = promotionGift.RequireItems;
                if (promotionGift.RequireSelectionRuleUid != null)
                {
                    PromotionProductSelectionRule rule = getRequireSelectionRule(context, promotionGift);
                    PromotionProductSelectionFilter.buildProductScope(productScope, rule);
                }
                else if (requireItems.Count > 0)
                {
                    productScope.IncludeProductUids.AddRange(requireItems.Keys.ToList());
                }
            }
            else
            {
                productScope.IncludeProductUids.AddRange(promotionGift.GiftItems.Keys.ToList());
                productScope.IncludeProductUids.AddRange(promotionGift.RequireItems.Keys.ToList());
            }

            return productScope;
        }

        /// <summary>
        /// Loads the rule on first use and caches it on the promotion object. A null result is
        /// fetched again on the next call.
        /// </summary>
        private PromotionProductSelectionRule getRequireSelectionRule(DiscountContext context, PromotionGift promotion)
        {
            if (promotion.RequireSelectionRule == null)
            {
                promotion.RequireSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.RequireSelectionRuleUid, context.UserId);
            }
            return promotion.RequireSelectionRule;
        }

        /// <summary>
        /// Same lazy cache for the gift selection rule.
        /// </summary>
        private PromotionProductSelectionRule getGiftSelectionRule(DiscountContext context, PromotionGift promotion)
        {
            if (promotion.GiftSelectionRule == null)
            {
                promotion.GiftSelectionRule = DataProviderManager.DataProvider.getPromotionProductSelectionRule(promotion.GiftSelectionRuleUid, context.UserId);
            }
            return promotion.GiftSelectionRule;
        }

        /// <summary>
        /// Returns the merged match describing how the promotion fits the given items, or null when
        /// no application is left, no item passes the expected-matching filter, or the first round
        /// fails. Shortfalls are recorded rather than failing; the option scheme always gives null,
        /// and matched items' UsableQuantity is lowered.
        /// </summary>
        public PromotionGiftMatch buildPromotion(DiscountContext context, DiscountResult result, PromotionGift promotion, List<BasketItem> basketItems, int usedTimes)
        {
            // Remaining applications are the available total minus those already used.
            int avaliableTimes = getAvaliableTimes(context, result, promotion, null);
            avaliableTimes -= usedTimes;
            if (avaliableTimes <= 0)
            {
                return null;
            }

            BasketFilterContext filter = new BasketFilterContext(context, result, basketItems, this, promotion, null);
            filter.FilterBefore = true;
            basketItems = ExpectedMatchingBasketFilter.filter(filter);
            if (basketItems.Count <= 0)
            {
                return null;
            }

            // 排序购物车
            result.HandlerContext.SortCalculator.sort(basketItems, BasketItemSortType.ASC);

            GiftContext giftContext = buildGiftContext(context, promotion, basketItems);

            List<PromotionGiftMatch> matchs = new List<PromotionGiftMatch>();
            for (int i = 0; i < avaliableTimes; i++)
            {
                // No expected bind item restricts the build. The scheme type is copied onto the
                // match for whoever reads it.
                PromotionGiftMatch match = new PromotionGiftMatch(promotion, 1, null);
                match.Type = giftContext.Type;
                // Stops at the first round that cannot be built, keeping the rounds merged so far.
                if (buildPromotionGift(context, match, giftContext))
                { // 合并
                    mergeMatchForBuild(matchs, match, giftContext);
                }
                else
                {
                    // 不满足条件
                    break;
                }
            }
            if (matchs.Count > 0)
            {
                return matchs[0];
            }
            return null;
        }

        /// <summary>
        /// Same as mergeMatch but merges build-only fields. It also lowers UsableQuantity on the
        /// matched items.
        /// </summary>
        private void mergeMatchForBuild(List<PromotionGiftMatch> matchs, PromotionGiftMatch tgMatch, GiftContext giftContext)
        {
            bool mergeSucc = false;
            foreach (PromotionGiftMatch match in matchs)
            {
                if (isMergeMatch(match, tgMatch))
                {
                    doMergeMatchForBuild(match, tgMatch);
                    mergeSucc = true;
                    break;
                }
            }

            if (!mergeSucc)
            {
                matchs.Add(tgMatch);
            }

            handleUsableQuantity(tgMatch, giftContext);
        }

        /// <summary>
        /// Adds the round's application count, gifts, requires and GiftWithFixed shortfalls, and
        /// sums GiftQtyWithSelect.
        /// </summary>
        private void doMergeMatchForBuild(PromotionGiftMatch match, PromotionGiftMatch tgMatch)
        {
            match.addQuantity(tgMatch.Quantity);

            foreach (var pair in tgMatch.GiftDict)
            {
                match.addGift(pair.Key, pair.Value);
            }
            foreach (var pair in tgMatch.RequireDict)
            {
                match.addRequire(pair.Key, pair.Value);
            }
            foreach (var pair in tgMatch.GiftWithFixed)
            {
                match.addGiftWithFixed(pair.Key, pair.Value);
            }
            match.GiftQtyWithSelect += tgMatch.GiftQtyWithSelect;
        }

        private void splitBasketItemsForBuild(IList<BasketItem> basketItems, PromotionGiftMatch match)
        {
            //切分更需商品
            Dictionary<BasketItem, decimal> requireBasketItems = new Dictionary<BasketItem, decimal>();
            foreach (BasketItem requireBasketItem in match.RequireDict.Keys)
            {
                decimal quantity = match.RequireDict[requireBasketItem];
                BasketItem newBasketItem = splitBasketItemForBuild(requireBasketItem, quantity);
                requireBasketItems[newBasketItem] = quantity;
                basketItems.Remove(newBasketItem);
            }
            match.RequireDict = requireBasketItems;

            // 切分赠品
            Dictionary<BasketItem, decimal> giftBasketItems = new Dictionary<BasketItem, decimal>();
            foreach (BasketItem giftBasketItem in match.GiftDict.Keys)
            {
                decimal quantity = match.GiftDict[giftBasketItem];
                BasketItem newBasketItem = splitBasketItemForBuild(giftBasketItem, quantity);
                giftBasketItems[newBasketItem] = quantity;
                basketItems.Remove(newBasketItem);
            }
            match.GiftDict = giftBasketItems;
        }

        private BasketItem splitBasketItemForBuild(BasketItem basketItem, decimal quantity)
        {
            decimal basketItemQuantity = basketItem.Quantity;
            if (quantity.CompareTo(basketItemQuantity) >= 0)
            {
                return basketItem;
            }
            else
            {
                return basketItem.splitByQuantity(quantity, false);
            }
        }

        /// <summary>
        /// Dispatches a build round on the scheme type; the option scheme never builds.
        /// </summary>
        private bool buildPromotionGift(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext)
        {
            if (giftContext.Type == GIFT_TYPE_SELECTION)
            {
                return buildPromotionGiftWithSelectionRuleUid(context, match, giftContext);
            }
            else if (giftContext.Type == GIFT_TYPE_OPTION)
            {
                // 此方法并不能算出超值赠的倍数，默认不超过 1
                return false;
            }
            else
            {
                return buildPromotionGiftQuantity(context, match, giftContext);
            }
        }

        /// <summary>
        /// Unlike the try path, requirements are matched first and strictly. Gifts are then taken
        /// from whatever remains, with any shortfall recorded rather than failing.
        /// </summary>
        private bool buildPromotionGiftWithSelectionRuleUid(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext)
        {
            if (giftContext.ItemRequireWithSelect.Count <= 0)
            {
                return false;
            }

            // 处理购买满足数量；
            if (!matchRequireSelectionAndCounts(match, giftContext, null))
            {
                return false;
            }

            // 处理赠送数量，数量不足使用更需商品补足；
            buildGiftSelectionAndCounts(match, giftContext);

            return hasMatchQuantity(match);
        }

        private bool buildRequireSelectionAndCounts(PromotionGiftMatch match, GiftContext giftContext)
        {
            List<BasketItem> requireBasketItems = giftContext.ItemRequireWithSelect;
            decimal quantity = (decimal)match.Promotion.RequireSelectionQuantity;
            foreach (BasketItem requireBasketItem in requireBasketItems)
            {
                decimal matchQuantity = getUsableQuantity(requireBasketItem, match, null, EnjoyPromotionType.Normal);
                if (matchQuantity == 0)
                {
                    continue;
                }

                matchQuantity = Math.Min(matchQuantity, quantity);
                quantity -= matchQuantity;
                match.addRequire(requireBasketItem, matchQuantity);

                if (quantity == 0)
                {
                    return true;
                }
            }
            // 不足特殊记录数量
            match.RequireQtyWithSelect = quantity;
            return true;
        }

        /// <summary>
        /// Gives up to GiftSelectionQuantity from the gift list front to back and always succeeds.
        /// For example, need 3 with only 1 usable gives 1 and records 2 in GiftQtyWithSelect; a
        /// full match leaves that field unchanged.
        /// </summary>
        private bool buildGiftSelectionAndCounts(PromotionGiftMatch match, GiftContext giftContext)
        {
            List<BasketItem> giftBasketItems = giftContext.ItemGiftWithSelect;
            decimal quantity = (decimal)match.Promotion.GiftSelectionQuantity;
            foreach (BasketItem giftBasketItem in giftBasketItems)
            {
                decimal matchQuantity = getUsableQuantity(giftBasketItem, match, null, EnjoyPromotionType.Promotion);
                if (matchQuantity == 0)
                {
                    continue;
                }
                matchQuantity = Math.Min(matchQuantity, quantity);
                quantity -= matchQuantity;
                match.addGift(giftBasketItem, matchQuantity);
                if (quantity == 0)
                {
                    return true;
                }
            }

            // 不足更需补足；需要特殊记录赠送数量
            match.GiftQtyWithSelect = quantity;

            return true;
        }

        /// <summary>
        /// If every requirement can be met, gifts are taken best-effort with shortfalls recorded.
        /// Otherwise the partial requires are cleared and gifts must be met in full, after which
        /// requirements are taken best-effort with shortfalls recorded. If neither side can be met,
        /// the round fails.
        /// </summary>
        private bool buildPromotionGiftQuantity(DiscountContext context, PromotionGiftMatch match, GiftContext giftContext)
        {
            if (giftContext.ItemWithFixed.Count <= 0)
            {
                return false;
            }

            // 创建目标促销匹配项
            if (matchPromotionRequireQuantity(match, giftContext.ItemWithFixed, null))
            { // 在需求条件满足的情况下赠送
                buildPromotionGiftQuantity(match, giftContext.ItemWithFixed);
                return hasMatchQuantity(match);
            }
            else
            {
                // The failed require attempt left partial entries in the match; clearing them
                // keeps them from reducing the usable quantities the gift attempt sees.
                match.RequireDict.Clear();
                if (matchPromotionGiftQuantity(match, giftContext.ItemWithFixed, null))
                {  // 不能兑换购买需求的库存时，可以以赠送库存去兑换需求库存，需求库存按补足算
                    buildPromotionRequireQuantity(match, giftContext.ItemWithFixed);
                    return hasMatchQuantity(match);
                }
                else
                {
                    // Gifts also fell short, so their partial entries are cleared before failing.
                    match.GiftDict.Clear();
                }
            }
            return false;
        }

        /// <summary>
        /// Like matchPromotionRequireQuantity without the expected-item limit, but a short product
        /// is recorded instead of failing. For example, a requirement of A:3 with 1 usable requires
        /// 1 and records 2 through addRequireWithFixed.
        /// </summary>
        private bool buildPromotionRequireQuantity(PromotionGiftMatch match, Dictionary<long, List<BasketItem>> groupItems)
        {
            PromotionGift promotion = match.Promotion;
            foreach (KeyValuePair<long, decimal> pair in promotion.RequireItems)
            {
                long productUid = pair.Key;
                decimal quantity = pair.Value;
                List<BasketItem> items;
                if (groupItems.TryGetValue(productUid, out items))
                {
                    foreach (BasketItem item in items)
                    {
                        decimal matchQtyCount = getUsableQuantity(item, match);
                        if (matchQtyCount.CompareTo(0) <= 0)
                        {
                            continue;
                        }

                        if (quantity.CompareTo(matchQtyCount) < 0)
                        {
                            matchQtyCount = quantity;
                        }
                        match.addRequire(item, matchQtyCount);
                        quantity -= matchQtyCount;
                        if (quantity.CompareTo(0) <= 0)
                        {
                            break;
                        }
                    }
                }

                if (quantity.CompareTo(0) > 0)
                {
                    match.addRequireWithFixed(productUid, quantity);
                }
            }
            return true;
        }

        /// <summary>
        /// The gift counterpart: takes what is usable per GiftItems product and records any
        /// remainder through addGiftWithFixed. It always returns true.
        /// </summary>
        private bool buildPromotionGiftQuantity(PromotionGiftMatch match, Dictionary<long, List<BasketItem>> groupItems)
        {
            PromotionGift promotion = match.Promotion;
            var giftItems = promotion.GiftItems;
            foreach (KeyValuePair<long, decimal> pair in giftItems)
            {
                long productUid = pair.Key;
                decimal quantity = pair.Value;
                List<BasketItem> items;
                if (groupItems.TryGetValue(productUid, out items))
                {
                    foreach (BasketItem item in items)
                    {
                        decimal giftQuantity = getUsableQuantity(item, match);
                        if (giftQuantity.CompareTo(0) <= 0)
                        {
                            continue;
                        }

                        if (quantity.CompareTo(giftQuantity) < 0) // condition
                        {
                            giftQuantity = quantity;
                        }
                        match.addGift(item, giftQuantity);
                        quantity -= giftQuantity;
                        if (quantity.CompareTo(0) <= 0)
                        {
                            break;
                        }
                    }
                }

                if (quantity.CompareTo(0) > 0)
                {
                    match.addGiftWithFixed(productUid, quantity);
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the scheme: selection rules when both selection-and-count settings exist, else
        /// quorum options when both quorum quantities exist, else fixed product maps. Only the
        /// chosen scheme's item collections are filled, from the already sorted items.
        /// </summary>
        private GiftContext buildGiftContext(DiscountContext context, PromotionGift promotion, List<BasketItem> basketItems)
        {
            GiftContext giftContext = new GiftContext();
            if (promotion.BasketSelectionAndCount != null && promotion.GiftSelectionAndCount != null)
            {
                giftContext.Type = GIFT_TYPE_SELECTION;
                giftContext.ItemGiftWithSelect = filterBasketItemsWithGiftSelectionAndCounts(context, promotion, basketItems);
                giftContext.ItemRequireWithSelect = filterBasketItemsWithRequireSelectionAndCounts(context, promotion, basketItems);
            }
            else if (promotion.GiftItemsQuorumQuantity != null && promotion.RequireItemsQuorumQuantity != null)
            {
                giftContext.Type = GIFT_TYPE_OPTION;
                giftContext.ItemWithLowest = getPromotionWithOptionBasketItems(context, promotion, basketItems);
            }
            else
            {
                giftContext.Type = GIFT_TYPE_NONE;
                giftContext.ItemWithFixed = BasketItemUtil.groupItemsByProductUid(basketItems);
            }

            // Mode is copied as configured; the matchers decide how each value is treated.
            giftContext.Mode = promotion.Mode;

            return giftContext;
        }
	}
}
