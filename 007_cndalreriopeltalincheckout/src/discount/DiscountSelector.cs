/*
 * Finds and scores discount-rule choices for a basket, working on the rule items held in the
 * context's ExpectedRule. getCombineExpectedRules binds the selected rule items to the registered
 * handlers. It then walks every include/skip choice for each bind by recursive backtracking, with
 * a shared cursor, and stops once 2000 results exist. getEnableDiscountRules,
 * setEffectDiscountRules and exchangeDiscountRules each run a default calculation, then write
 * Selected, Effect and DiscountMoney back onto the rule items. Several steps temporarily replace
 * context.ExpectedRule, a rule item's MatchCount or the context's coupon lists, and put them back
 * before returning. Rule items are compared by reference, so the same item objects must be passed
 * through these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// Stateless singleton: all working state lives in the DiscountContext, the DiscountResult and
    /// the private cursor, so the one instance can serve any number of calculations.
    /// </summary>
    public class DiscountSelector
    {
        /// <summary>
        /// Set once by the static constructor. The private constructor keeps this the only
        /// instance.
        /// </summary>
        private static DiscountSelector instance;

        static DiscountSelector()
        {
            instance = new DiscountSelector();
        }

        private DiscountSelector()
        {
        }

        public static DiscountSelector Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns an empty list, with isOverLimit false, when the basket is empty, when no rule
        /// items exist, or when no selected item matches a handler. Otherwise each CombineResult is
        /// one path through the include/skip choices. isOverLimit is true only if the search
        /// stopped at the result cap.
        /// </summary>
        public virtual List<CombineResult> getCombineExpectedRules(DiscountContext context, out bool isOverLimit)
        {
            isOverLimit = false;
            if (context.Basket.BasketItems.Count == 0)
            {
                return new List<CombineResult>();
            }

            if (context.ExpectedRule.ExpectedRuleItems.Count <= 0)
            {
                return new List<CombineResult>();
            }

            // Builds the handlers from the current context. This search passes true to
            // initChoosePromotionHandlers, and setLastOperateDiscountRule passes false.
            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            handlerContext.initChoosePromotionHandlers(context, true);

            // This one DiscountResult is shared by the whole search. Each branch resets its basket
            // items and composite groups instead of creating a new result.
            DiscountResult result = new DiscountResult(context, handlerContext);
            // Bind order follows the order of AdjustableHandlers, so the handler order decides the
            // order in which rules are applied along every path.
            var expectedRuleBinds = getSelectSortExpectItems(context, result);
            if (expectedRuleBinds.Count <= 0)
            {
                return new List<CombineResult>();
            }

            CombineExpectedRuleCursor cursor = new CombineExpectedRuleCursor(context, result, expectedRuleBinds);
            loopCombineExpectedRule(cursor);
            isOverLimit = cursor.IsOverLimit;
            return cursor.CombineResults;
        }

        /// <summary>
        /// Applies one bound rule to the result and reports whether it took effect. A
        /// SingleDiscountRule that fails still counts as applied if it is a customer discount and
        /// the result already holds a customer-discount model. A PromotionDSLRule also receives the
        /// bound promotion and expected item. Any other rule type gives false.
        /// </summary>
        private bool doCalculateRule(DiscountContext context, DiscountResult result, ExpectedRuleBind expectedRuleBind)
        {
            DiscountRule discountRule = expectedRuleBind.DiscountRule;
            if (discountRule is SingleDiscountRule)
            {
                SingleDiscountRule singleDiscountRule = (SingleDiscountRule)discountRule;
                if (singleDiscountRule.calculate(context, result))
                {
                    return true;
                }
                else if (discountRule.getDiscountModelType() == DiscountModelType.CUSTOMER_DISCOUNT)
                {
                    return result.hasDiscountModelType(DiscountModelType.CUSTOMER_DISCOUNT);
                }
            }
            else if (discountRule is PromotionDSLRule)
            {
                PromotionDSLRule promotionDSLRule = (PromotionDSLRule)discountRule;
                return promotionDSLRule.calculate(context, result, expectedRuleBind.Promotion, expectedRuleBind.ExpectRuleItem);
            }
            return false;
        }

        /// <summary>
        /// Decides the bind at ExpectedRuleBindCursor in two branches. First it tries to include
        /// the bind on a deep copy of the basket. Then it restores the saved state and skips the
        /// bind. For binds A and B that both apply once, results are recorded in the order [A,B],
        /// [A], [B]. The empty path is dropped by the non-empty check in handleCombineExpectedRule.
        /// </summary>
        private void loopCombineExpectedRule(CombineExpectedRuleCursor cursor)
        {
            // Checked at every level, so once the cap is hit the recursion unwinds without trying
            // further binds.
            if (isOverLimit(cursor))
            {
                return;
            }

            ExpectedRuleBind expectedRuleBind = cursor.ExpectedRuleBinds[cursor.ExpectedRuleBindCursor];
            // Deeper levels reassign the cursor index, the combine list and the result's basket,
            // so these originals are kept to rebuild the state for the skip branch.
            int orgExpectedRuleBindCursor = cursor.ExpectedRuleBindCursor;
            List<ExpectedMatchingRuleItem> orgCombineRuleCursor = cursor.CombineRuleCursor;
            List<BasketItem> orgDiscountBasketItems = cursor.Result.DiscountBasketItems;
            List<DiscountCompositeGroup> orgDiscountCompositeGroups = cursor.Result.DiscountCompositeGroups;
            // A fresh copy stops items added in this branch from appearing in the caller's list,
            // which the skip branch reuses.
            cursor.CombineRuleCursor = new List<ExpectedMatchingRuleItem>(orgCombineRuleCursor);
            // The rule changes basket items in place, so it runs on a deep copy of the items as
            // they stood before this bind. The originals stay untouched for the restore.
            BasketCompositeGroup basketCompositeGroup = BasketItemUtil.deepcopy(orgDiscountBasketItems);
            cursor.Result.reset(basketCompositeGroup.BasketItems, basketCompositeGroup.DiscountCompositeGroups);
            bool result = doCalculateRule(cursor.Context, cursor.Result, expectedRuleBind);
            // If the rule does not apply, only the skip branch below is explored for this bind.
            if (result)
            {
                loopCombineExpectedRuleLimit(cursor, expectedRuleBind, orgExpectedRuleBindCursor,
                    orgCombineRuleCursor, orgDiscountBasketItems);
            }

            cursor.ExpectedRuleBindCursor = orgExpectedRuleBindCursor;
            cursor.CombineRuleCursor = orgCombineRuleCursor;
            // The result goes back to the original item and group lists, not copies, so the skip
            // branch continues from exactly the state the caller had.
            cursor.Result.reset(orgDiscountBasketItems, orgDiscountCompositeGroups);
            // A times value of 0 adds nothing to the path, so this is the branch where the bind is
            // left out.
            handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, 0);
        }

        /// <summary>
        /// Chooses how many times the applied bind is counted. A non-null MatchCount uses the
        /// time-limit loop. Otherwise the configuration found for this item decides: a coupon card
        /// uses the coupon loop, a cash coupon uses the cash-coupon loop, and anything else or no
        /// configuration counts it once.
        /// </summary>
        private void loopCombineExpectedRuleLimit(CombineExpectedRuleCursor cursor,
                        ExpectedRuleBind expectedRuleBind, int orgExpectedRuleBindCursor, 
                        List<ExpectedMatchingRuleItem> orgCombineRuleCursor, List<BasketItem> orgDiscountBasketItems)
        {
            if (isOverLimit(cursor))
            {
                return;
            }

            // MatchCount is tested before any configuration lookup, so a time limit takes
            // precedence over the coupon and cash-coupon handling.
            if (expectedRuleBind.ExpectRuleItem.MatchCount != null)//次数限制只让跑一次
            {
                loopCombineExpectedRuleTimeLimit(cursor, expectedRuleBind,
                    orgExpectedRuleBindCursor,
                    orgCombineRuleCursor, orgDiscountBasketItems);
            }
            else
            {
                DiscountConfiguration configuration = getConfigurations(cursor, expectedRuleBind);
                if (configuration == null)
                {
                    handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, 1);
                }
                else if (configuration.Configuration.isOpenCouponCard())//优惠券
                {
                    loopCombineExpectedRuleCouponLimit(cursor, expectedRuleBind, configuration,
                        orgExpectedRuleBindCursor,
                        orgCombineRuleCursor, orgDiscountBasketItems);
                }
                else if (configuration.Configuration.isOpenCashCoupon())//代金券
                {
                    loopCombineExpectedRuleCashCouponLimit(cursor, expectedRuleBind, configuration,
                        orgExpectedRuleBindCursor,
                        orgCombineRuleCursor, orgDiscountBasketItems);
                }
                else
                {
                    handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, 1);
                }
            }
        }
        //对使用掉的代金券进行排列组合计算
        private void loopCombineExpectedRuleCashCouponLimit(CombineExpectedRuleCursor cursor, 
            ExpectedRuleBind expectedRuleBind,
            DiscountConfiguration configuration, int orgExpectedRuleBindCursor,
            List<ExpectedMatchingRuleItem> orgCombineRuleCursor, List<BasketItem> orgDiscountBasketItems)
        {
            // The number of keys in the used cash-coupon money map is the count for the full
            // result, recorded first. Then each smaller count down to 1 is recalculated and
            // recorded. For a count of 3, the paths are recorded with 3, then 2, then 1.
            int cashCouponCount = configuration.getUsedCashCouponDiscountMoneys().Keys.Count;
            handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, cashCouponCount);
            if (isOverLimit(cursor))
            {
                return;
            }

            // The original list is kept and is put back after the loop, including after a break at
            // the cap.
            List<CashCoupon> cashCoupons = cursor.Context.DiscountCredential.CashCoupons;
            // Keeps only the first i coupons whose rule Uid matches the configuration, and keeps
            // every other coupon. For example, with [X1, X2, Y1, X3], where the X coupons match,
            // and i = 2, the held list is [X1, X2, Y1].
            for (int i = cashCouponCount - 1; i >= 1; i--)
            {
                int matchCount = 0;
                List<CashCoupon> holdingCashCoupons = new List<CashCoupon>();
                foreach (CashCoupon cashCoupon in cashCoupons)
                {
                    if (cashCoupon.CashCouponRule.Uid == configuration.Configuration.CashCouponRule.Uid && matchCount >= i)
                    {
                        continue;
                    }
                    else
                    {
                        if (cashCoupon.CashCouponRule.Uid == configuration.Configuration.CashCouponRule.Uid)
                        {
                            matchCount++;
                        }
                        holdingCashCoupons.Add(cashCoupon);
                    }
                }
                // The rule reads its coupons from the context, so swapping the list here limits
                // what the recalculation can use.
                cursor.Context.DiscountCredential.CashCoupons = holdingCashCoupons;
                // Each count starts from the caller's path and a new deep copy of the pre-rule
                // basket, so the counts do not build on one another.
                cursor.CombineRuleCursor = new List<ExpectedMatchingRuleItem>(orgCombineRuleCursor);
                BasketCompositeGroup basketCompositeGroup = BasketItemUtil.deepcopy(orgDiscountBasketItems);
                cursor.Result.reset(basketCompositeGroup.BasketItems, basketCompositeGroup.DiscountCompositeGroups);
                doCalculateRule(cursor.Context, cursor.Result, expectedRuleBind);
                handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, i);
                if (isOverLimit(cursor))
                {
                    break;
                }
            }
            cursor.Context.DiscountCredential.CashCoupons = cashCoupons;
        }

        /// <summary>
        /// The cap is reached once at least 2000 results exist. The recording step itself does not
        /// check the cap, so a path that has already passed this check can add a few results past
        /// 2000.
        /// </summary>
        private bool isOverLimit(CombineExpectedRuleCursor cursor)
        {
            // Once set, the flag stays set. Every later call returns true because the result count
            // never goes down.
            if (cursor.CombineResults.Count >= 2000)
            {
                cursor.SetOverLimit();
                return true;
            }
            return false;
        }
        //对使用掉的优惠券进行排列组合计算
        private void loopCombineExpectedRuleCouponLimit(CombineExpectedRuleCursor cursor,
            ExpectedRuleBind expectedRuleBind, DiscountConfiguration configuration, int orgExpectedRuleBindCursor,
            List<ExpectedMatchingRuleItem> orgCombineRuleCursor, List<BasketItem> orgDiscountBasketItems)
        {
            // Same scheme as the cash-coupon loop: the full used-coupon count first, then each
            // smaller count. Coupons are matched by PromotionCoupon Uid.
            int couponCount = configuration.getUsedCouponDiscountMoneys().Keys.Count;
            handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, couponCount);
            if (isOverLimit(cursor))
            {
                return;
            }

            // Kept so the context's coupon list can be put back after the loop, including after a
            // break at the cap.
            List<Coupon> coupons = cursor.Context.DiscountCredential.Coupons;
            for (int i = couponCount - 1; i >= 1; i--)
            {
                int matchCount = 0;
                List<Coupon> holdingCoupons = new List<Coupon>();
                foreach (Coupon coupon in coupons)
                {
                    // Once i coupons of this promotion are held, later coupons of the same
                    // promotion are dropped. Coupons of other promotions are always kept.
                    if (coupon.PromotionCoupon.Uid == configuration.Configuration.PromotionCoupon.Uid && matchCount >= i)
                    {
                        continue;
                    }
                    else
                    {
                        if (coupon.PromotionCoupon.Uid == configuration.Configuration.PromotionCoupon.Uid)
                        {
                            matchCount++;
                        }
                        holdingCoupons.Add(coupon);
                    }
                }
                // The recalculation reads coupons from the context, so this swap limits the
                // coupons it can use.
                cursor.Context.DiscountCredential.Coupons = holdingCoupons;
                cursor.CombineRuleCursor = new List<ExpectedMatchingRuleItem>(orgCombineRuleCursor);
                BasketCompositeGroup basketCompositeGroup = BasketItemUtil.deepcopy(orgDiscountBasketItems);
                cursor.Result.reset(basketCompositeGroup.BasketItems, basketCompositeGroup.DiscountCompositeGroups);
                // Each count starts again from a deep copy of the pre-rule basket and a copy of
                // the caller's path.
                doCalculateRule(cursor.Context, cursor.Result, expectedRuleBind);
                handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, i);
                if (isOverLimit(cursor))
                {
                    break;
                }
            }
            cursor.Context.DiscountCredential.Coupons = coupons;
        }
        //对使用掉的次数进行层叠排列组合计算
        private void loopCombineExpectedRuleTimeLimit(CombineExpectedRuleCursor cursor,
            ExpectedRuleBind expectedRuleBind, int orgExpectedRuleBindCursor, 
            List<ExpectedMatchingRuleItem> orgCombineRuleCursor, List<BasketItem> orgDiscountBasketItems)
        {
            // If the result has no matched entry for this item, nothing is recorded on the include
            // branch. Only the skip branch of the caller remains.
            ExpectedMatchedRuleItem expectedMatchedRuleItem = cursor.Result.getExpectedMatchedRuleItem(expectedRuleBind.ExpectRuleItem);
            if (expectedMatchedRuleItem == null)
            {
                return;
            }
            // The count already reached is recorded first. Then MatchCount is lowered one step at
            // a time and the rule is rerun. An ExpectedCount of 3 records paths with the item 3, 2
            // and 1 times.
            int count = expectedMatchedRuleItem.ExpectedCount;
            handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, count);
            // Saved so the shared rule item gets back its original limit, which may be null, once
            // the loop ends.
            int? orgTimeLimitCount = expectedRuleBind.ExpectRuleItem.MatchCount;
            for (int i = count - 1; i >= 1; i--)
            {
                // MatchCount is changed on the shared item. It is restored after the loop
                // finishes, also after a break on the limit.
                expectedRuleBind.ExpectRuleItem.MatchCount = i;
                cursor.CombineRuleCursor = new List<ExpectedMatchingRuleItem>(orgCombineRuleCursor);
                BasketCompositeGroup basketCompositeGroup = BasketItemUtil.deepcopy(orgDiscountBasketItems);
                cursor.Result.reset(basketCompositeGroup.BasketItems, basketCompositeGroup.DiscountCompositeGroups);
                doCalculateRule(cursor.Context, cursor.Result, expectedRuleBind);
                handleCombineExpectedRule(cursor, expectedRuleBind, orgExpectedRuleBindCursor, i);
                if (isOverLimit(cursor))
                {
                    break;
                }
            }
            expectedRuleBind.ExpectRuleItem.MatchCount = orgTimeLimitCount;
        }

        /// <summary>
        /// Returns the first configuration in the result with the same discount model type as the
        /// bound item and a promotion rule Uid equal to the item's RuleUid. Returns null if none
        /// matches.
        /// </summary>
        private DiscountConfiguration getConfigurations(CombineExpectedRuleCursor cursor,
                            ExpectedRuleBind expectedRuleBind)
        {
            List<DiscountConfiguration> configurations = cursor.Result.getPromotionRuleConfigurationCount();
            foreach (DiscountConfiguration configuration in configurations)
            {
                if (expectedRuleBind.ExpectRuleItem.DiscountType != configuration.DiscountModelType)
                {
                    continue;
                }
                if (expectedRuleBind.ExpectRuleItem.RuleUid == configuration.Configuration.PromotionRule.Uid)
                {
                    return configuration;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the bound item to the path once per unit of times, so [A, A] means A was used
        /// twice, and 0 adds nothing. Then it either moves on to the next bind or, after the last
        /// bind, records the path.
        /// </summary>
        private void handleCombineExpectedRule(CombineExpectedRuleCursor cursor,
                ExpectedRuleBind expectedRuleBind, int orgExpectedRuleBindCursor, int times)
        {
            for (int i = times; i > 0; i--)
            {
                cursor.CombineRuleCursor.Add(expectedRuleBind.ExpectRuleItem);
            }
            // Uses the index of the bind being decided, not the cursor field, because deeper calls
            // have changed that field by the time this runs.
            if (orgExpectedRuleBindCursor < cursor.ExpectedRuleBinds.Count - 1)
            {
                cursor.ExpectedRuleBindCursor = orgExpectedRuleBindCursor + 1;
                loopCombineExpectedRule(cursor);
            }
            else
            {
                // A path where every bind was skipped produces no result.
                if (cursor.CombineRuleCursor.Count > 0)
                {
                    //把会员返水，礼品赠送计算出来
                    AttachCalculator.Instance.attachAfterCalculate(cursor.Context, cursor.Result);

                    cursor.Result.IsOpenCache = false;
                    CombineResult combineResult = new CombineResult();
                    // The path list is stored by reference. Branches replace the cursor list with
                    // copies instead of appending to a recorded one.
                    combineResult.ExpectedItems = cursor.CombineRuleCursor;
                    combineResult.TotalMoney = cursor.Result.TotalBasketAmount;
                    combineResult.TotalAmountAfterDiscountAppliedWithAdditionalPrice = cursor.Result.TotalAmount;
                    combineResult.UsedCouponDiscountMoney = cursor.Result.getUsedCouponDiscountMoney();
                    combineResult.TotalDiscountMoney = cursor.Result.getUsedDiscountMoney(null);
                    // Takes the result's current basket item list, which belongs to this path's
                    // deep copy when the path applied any rule.
                    combineResult.BasketItems = cursor.Result.DiscountBasketItems;
                    cursor.CombineResults.Add(combineResult);
                }
            }
        }

        /// <summary>
        /// Builds the search order. Selected items are claimed handler by handler in
        /// AdjustableHandlers order. Single handlers match by discount type only. Rule and type
        /// handlers match by type plus promotion rule Uid. Each claimed item is removed, so an item
        /// binds to the first matching handler only. Items no handler matches are left out.
        /// </summary>
        private List<ExpectedRuleBind> getSelectSortExpectItems(DiscountContext context, DiscountResult result)
        {
            List<ExpectedMatchingRuleItem> expectedRuleItems = context.ExpectedRule.ExpectedRuleItems.Where(i => i.Selected).ToList();
            if (expectedRuleItems.Count <= 0)
            {
                return new List<ExpectedRuleBind>();
            }

            List<ExpectedRuleBind> expectedRuleBinds = new List<ExpectedRuleBind>();
            foreach (DiscountHandler handler in result.HandlerContext.AdjustableHandlers)
            {
                DiscountRule discountRule = handler.DiscountRule;
                if (handler is SingleDiscountHandler)
                {
                    // The loop below walks this ToList snapshot, so removing items from
                    // expectedRuleItems during the loop is allowed.
                    List<ExpectedMatchingRuleItem> matchingRuleItems = expectedRuleItems.Where(i => i.DiscountType == discountRule.getDiscountModelType()).ToList();
                    foreach (ExpectedMatchingRuleItem matchingRuleItem in matchingRuleItems)
                    {
                        expectedRuleBinds.Add(new ExpectedRuleBind(matchingRuleItem, discountRule, null));
                        expectedRuleItems.Remove(matchingRuleItem);
                    }
                }
                else if (handler is PromotionRuleDiscountHandler)
                {
                    PromotionRuleDiscountHandler promotionHandler = (PromotionRuleDiscountHandler)handler;
                    // A rule handler with no promotion claims nothing, and its items stay free for
                    // later handlers.
                    if (promotionHandler.Promotion != null)
                    {
                        List<ExpectedMatchingRuleItem> matchingRuleItems = expectedRuleItems.Where(i => i.DiscountType == discountRule.getDiscountModelType() && promotionHandler.Promotion.PromotionRule.Uid == i.RuleUid).ToList();

                        foreach (ExpectedMatchingRuleItem matchingRuleItem in matchingRuleItems)
                        {
                            expectedRuleBinds.Add(new ExpectedRuleBind(matchingRuleItem, discountRule, promotionHandler.Promotion));
                            expectedRuleItems.Remove(matchingRuleItem);
                        }
                    }
                }
                else if (handler is PromotionTypeDiscountHandler)
                {
                    PromotionTypeDiscountHandler typeHandler = (PromotionTypeDiscountHandler)handler;
                    // One handler can cover several promotions. Each promotion claims its own
                    // items and binds them to that promotion's configuration.
                    foreach (PromotionRuleConfiguration promotion in typeHandler.Promotions)
                    {
                        List<ExpectedMatchingRuleItem> matchingRuleItems = expectedRuleItems.Where(
                            i => i.DiscountType == discountRule.getDiscountModelType()
                            && promotion.PromotionRule.Uid == i.RuleUid).ToList();

                        foreach (ExpectedMatchingRuleItem matchingRuleItem in matchingRuleItems)
                        {
                            expectedRuleBinds.Add(new ExpectedRuleBind(matchingRuleItem, discountRule, promotion));
                            expectedRuleItems.Remove(matchingRuleItem);
                        }
                    }
                }
            }
            return expectedRuleBinds;
        }

        //获取后台勾选的规则
        public virtual void exchangeDiscountRules(DiscountContext context)
        {
            //避免策略修改规则
            if (context.ExpectedRule.Operated)
            {
                return;
            }
            // Stops early unless the rule-Uid-0 point-exchange item exists, is selected, point
            // exchange money is applied and the basket has items. An ExpectedRule already marked
            // Operated also stops it. Otherwise it recalculates with the selected items only, then
            // writes Selected, Effect and money back onto the full list.
            ExpectedMatchingRuleItem pointRuleItem = context.ExpectedRule.matchRuleItem(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT, 0L);
            if (pointRuleItem == null)
            {
                return;
            }
            if (!pointRuleItem.Selected || !context.ApplyPointExchangeMoney)
            {
                return;
            }

            if (context.Basket.BasketItems.Count == 0)
            {
                return;
            }
            //最低消费金额
            AttachCalculator.Instance.attachBeforeCalculate(context);

            //用后台勾选的规则计算一遍
            List<ExpectedMatchingRuleItem> expectedRuleItems = context.ExpectedRule.ExpectedRuleItems;
            List<ExpectedMatchingRuleItem> selectedRuleItems = new List<ExpectedMatchingRuleItem>();
            foreach (ExpectedMatchingRuleItem ruleItem in expectedRuleItems)
            {
                if (ruleItem.Selected)
                {
                    selectedRuleItems.Add(ruleItem);
                }
            }
            // The handler context is built from the ExpectedRule, so the list is narrowed to the
            // selected items first. The full list is put back once the attachment step has run.
            context.ExpectedRule.ExpectedRuleItems = selectedRuleItems;
            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            handlerContext.initChoosePromotionHandlers(context, true);
            DiscountResult result = DiscountService.Instance.calculateWithRules(context, handlerContext);

            AttachCalculator.Instance.attachAfterCalculate(context, result);

            //ruleItem的金额恢复零
            context.ExpectedRule.ExpectedRuleItems = expectedRuleItems;
            // Clears the money on every item so that items absent from the result end at 0. The
            // loop below then sets the ones that took effect.
            for (int i = 0; i < context.ExpectedRule.ExpectedRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = context.ExpectedRule.ExpectedRuleItems[i];
                ruleItem.DiscountMoney = 0;
            }

            // Only items that can be traced from a composite group in the result are marked, so a
            // selected rule that changed nothing keeps its earlier flags.
            IList<ExpectedMatchingRuleItem> resultRuleItems = getResultRuleItems(result, context.ExpectedRule);
            for (int i = 0; i < resultRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = resultRuleItems[i];

                ruleItem.Selected = true;
                ruleItem.Effect = true;
                ruleItem.DiscountMoney = getDefaultResultDiscountMoney(result, ruleItem);
            }

            // The group total comes from the selected-only calculation, not from a run with every
            // rule item.
            context.ExpectedRule.TotalAmount = result.TotalAmount;
        }

        /// <summary>
        /// Order matters. The last operated item is settled first because it changes the Selected
        /// flags. Then the default calculation marks the items that took effect. Finally every
        /// other item is tested for whether it can be added. An empty basket leaves all flags as
        /// they were.
        /// </summary>
        public virtual void setEffectDiscountRules(DiscountContext context)
        {
            if (context.Basket.BasketItems.Count == 0)
            {
                return;
            }
            AttachCalculator.Instance.attachBeforeCalculate(context);

            //需要断后排除的规则
            setLastOperateDiscountRule(context);

            DiscountResult result = selectDefaultDiscountRules(context, context.ExpectedRule);

            setEffectDiscountRules(context, context.ExpectedRule, result);
        }

        /// <summary>
        /// Adds or refreshes the rounding item (Uid 0) only when shared rounding is on, the
        /// rounding type is not NONE and the result has a non-zero rounding amount. The item is
        /// selected, not operable, and holds the rounding amount. In every other case an existing
        /// rounding item is only deselected.
        /// </summary>
        private void setShareRounding(DiscountContext context, DiscountResult result, ExpectedMatchingRule selectGroup)
        {
            if (context.IsShareRounding && context.RoundingType != RoundingType.NONE && result.Rounding != 0)
            {
                ExpectedMatchingRuleItem  ruleItem= selectGroup.addIfNotMatch(DiscountModelType.ROUNDING, 0L);
                ruleItem.RuleName = "抹零";
                ruleItem.Selected = true;
                ruleItem.Operable = false;
                ruleItem.DiscountMoney = result.Rounding;
            } 
            else
            {
                ExpectedMatchingRuleItem ruleItem = selectGroup.matchRuleItem(DiscountModelType.ROUNDING, 0L);
                if(ruleItem!=null)
                {
                    ruleItem.Selected = false;
                }
            }
        }

        /// <summary>
        /// The operated item is taken once and cleared, and any taken item marks the ExpectedRule
        /// as Operated. That mark later makes exchangeDiscountRules return early. The replay below
        /// runs only when the item is selected but not yet effective. It then reapplies all
        /// selected items in list order and deselects those that conflict with the operated item.
        /// </summary>
        private void setLastOperateDiscountRule(DiscountContext context)
        {
            ExpectedMatchingRuleItem operateRuleItem = context.ExpectedRule.OperateExpectedRuleItem;
            context.ExpectedRule.OperateExpectedRuleItem = null;
            if( operateRuleItem != null )
            {
                context.ExpectedRule.Operated = true;
            }
            if (operateRuleItem == null || !operateRuleItem.Selected || operateRuleItem.Effect)
            {
                return;
            }

            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            handlerContext.initChoosePromotionHandlers(context, false);
            DiscountResult result = new DiscountResult(context, handlerContext);

            // Every selected item is deselected here and returned in list order. The loop
            // reselects them one at a time.
            List<ExpectedMatchingRuleItem> lastOperateItems = initLastOperate(context.ExpectedRule.ExpectedRuleItems);
            // If the operated item is not in the list, the index is -1. Every item then takes the
            // last branch, and the operated item itself is never applied.
            int operateIndex = context.ExpectedRule.ExpectedRuleItems.IndexOf(operateRuleItem);

            for (int i = 0; i < context.ExpectedRule.ExpectedRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem tmpItem = context.ExpectedRule.ExpectedRuleItems[i];
                //屏蔽顺序问题：打折、会员价
                if (!lastOperateItems.Contains(tmpItem))
                {
                    continue;
                }
                tmpItem.Selected = true;
                // For an item before the operated one, the item is applied first. The operated
                // item is then test-run on top. If either step fails, the basket goes back to its
                // state before this item and the item stays deselected.
                if (i < operateIndex)
                {
                    List<BasketItem> basketItems = result.DiscountBasketItems;
                    List<DiscountCompositeGroup> compositeGroups = result.DiscountCompositeGroups;
                    // The deep copy lets a failed attempt be undone by resetting to the saved item
                    // and group lists.
                    BasketCompositeGroup basketCompositeGroup = BasketItemUtil.deepcopy(basketItems);
                    result.reset(basketCompositeGroup.BasketItems, basketCompositeGroup.DiscountCompositeGroups);
                    bool isEffect = calBeforeLastOperate(context, result, operateRuleItem, tmpItem);
                    if (!isEffect)
                    {
                        result.reset(basketItems, compositeGroups);
                        tmpItem.Selected = false;
                        continue;
                    }

                    // DoCal is switched off only for this test run. It is always set back to true
                    // afterwards, not to its previous value.
                    handlerContext.DoCal = false;
                    isEffect = calculateItem(context, result, operateRuleItem);
                    handlerContext.DoCal = true;
                    if (!isEffect)
                    {
                        // Rolls back both the earlier item and the test run of the operated item,
                        // since the saved lists predate both.
                        result.reset(basketItems, compositeGroups);
                        tmpItem.Selected = false;
                    }

                } 
                else if (i == operateIndex)
                {
                    // The operated item is applied in its own list position, so items after it see
                    // its effect.
                    calLastOperate(context, result, operateRuleItem);
                }
                else
                {
                    // Items after the operated one are kept only if they still apply on top of
                    // everything before them.
                    bool isEffect = calculateItem(context, result, tmpItem);
                    if (!isEffect)
                    {
                        tmpItem.Selected = false;
                    }
                }
            }
        }

        private List<ExpectedMatchingRuleItem> initLastOperate(List<ExpectedMatchingRuleItem> expectedRuleItems)
        {
            List<ExpectedMatchingRuleItem> result = new List<ExpectedMatchingRuleItem>();
            foreach (ExpectedMatchingRuleItem ruleItem in expectedRuleItems)
            {
                if (ruleItem.Selected)
                {
                    ruleItem.Selected = false;
                    result.Add(ruleItem);
                }
            }
            return result;
        }

        /// <summary>
        /// When the operated item is a customer discount, the earlier item runs with a customer
        /// pretreator inserted at position 0. The result of that run decides whether the item can
        /// stay. In every other case the earlier item is applied and treated as compatible,
        /// whatever the handler returned.
        /// </summary>
        private bool calBeforeLastOperate(DiscountContext context, DiscountResult result,
            ExpectedMatchingRuleItem curItem, ExpectedMatchingRuleItem comItem)
        {
            if (curItem.DiscountType == DiscountModelType.CUSTOMER_DISCOUNT)
            {
                CustomerPromotionPretreator customerPromotionPretreator = new CustomerPromotionPretreator();
                // The pretreator is removed right after the run, so it affects only this single
                // calculation.
                result.PretreatCalculator.addDiscountPretreator(0, customerPromotionPretreator);
                bool isEffect = calculateItem(context, result, comItem);
                result.PretreatCalculator.removeDiscountPretreator(customerPromotionPretreator);
                return isEffect;
            }
            calculateItem(context, result, comItem);
            return true;
        }

        /// <summary>
        /// Applies the operated item. When a customer discount could conflict, it is first tried
        /// with the customer pretreator. If that fails, the item is applied again without the
        /// pretreator, and the first customer-discount item in the list is deselected.
        /// </summary>
        private void calLastOperate(DiscountContext context, DiscountResult result, ExpectedMatchingRuleItem ruleItem)
        {
            if (isCalDefaultLastOperate(context, result, ruleItem))
            {
                calculateItem(context, result, ruleItem);
            }
            else
            {
                CustomerPromotionPretreator customerPromotionPretreator = new CustomerPromotionPretreator();
                result.PretreatCalculator.addDiscountPretreator(0, customerPromotionPretreator);
                //如果会员优惠执行后不满足规则，则会员优惠不参与计算
                bool isEffect = calculateItem(context, result, ruleItem);
                result.PretreatCalculator.removeDiscountPretreator(customerPromotionPretreator);

                if (!isEffect)
                {
                    // This second run is made without the pretreator, on the result left by the
                    // failed attempt.
                    calculateItem(context, result, ruleItem);
                    foreach (ExpectedMatchingRuleItem expectedRuleItem in context.ExpectedRule.ExpectedRuleItems)
                    {
                        if (expectedRuleItem.DiscountType == DiscountModelType.CUSTOMER_DISCOUNT)
                        {
                            expectedRuleItem.Selected = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when all of these hold: the operated item is not a customer discount,
        /// the customer has a Uid above 0 with discounts enabled, and a customer-discount item is
        /// in the list. In every other case the plain calculation is used.
        /// </summary>
        private bool isCalDefaultLastOperate(DiscountContext context, DiscountResult result,
            ExpectedMatchingRuleItem ruleItem)
        {
            if (ruleItem.DiscountType == DiscountModelType.CUSTOMER_DISCOUNT)
            {
                return true;
            }
            if (context.Customer.Uid <= 0 || !context.Customer.EnableDiscount)
            {
                return true;
            }
            bool isExistCustomerDiscount = false;

            foreach (ExpectedMatchingRuleItem expectedRuleItem in context.ExpectedRule.ExpectedRuleItems)
            {
                if (expectedRuleItem.DiscountType == DiscountModelType.CUSTOMER_DISCOUNT)
                {
                    isExistCustomerDiscount = true;
                    break;
                }
            }

            if (!isExistCustomerDiscount)
            {
                return true;
            }

            return false;
        }

        //规则是否可用交叉规则
        private bool enableSupeDiscountRule(DiscountContext context, DiscountResult result, List<ExpectedMatchingRuleItem> matchRuleItems)
        {
            IDictionary<ExpectedMatchingRuleItem, bool> effectRuleItemDict = new Dictionary<ExpectedMatchingRuleItem, bool>();
            IList<ExpectedMatchingRuleItem> resultRuleItems = getResultRuleItems(result, context.ExpectedRule);
            for (int i = 0; i < resultRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = resultRuleItems[i];
                effectRuleItemDict[ruleItem] = true;
            }
            foreach (ExpectedMatchingRuleItem ruleItem in matchRuleItems)
            {
                bool isEffectRuleItem = false;
                if (!effectRuleItemDict.TryGetValue(ruleItem, out isEffectRuleItem))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For each item that did not take effect by default, except rounding, this runs a full
        /// calculation with the item selected. The item's Effect is true only if the default items
        /// and this item all still appear in that result. Each item's Selected flag is put back
        /// afterwards. Items that took effect by default keep the Effect they already have.
        /// </summary>
        private void setEffectDiscountRules(DiscountContext context, ExpectedMatchingRule selectGroup, DiscountResult defaultResult)
        {
            ExpectedMatchingRule orgGroup = context.ExpectedRule;
            // The handlers and calculations read context.ExpectedRule, so the group under test is
            // swapped in and the original is put back at the end.
            context.ExpectedRule = selectGroup;

            List<ExpectedMatchingRuleItem> resultRuleItems = getResultRuleItems(defaultResult, selectGroup);
            for (int i = 0; i < selectGroup.ExpectedRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = selectGroup.ExpectedRuleItems[i];
                //备注：默认下已经勾选的规则不处理
                if (resultRuleItems.Contains(ruleItem))
                {
                    continue;
                }
                //抹零不支持交叉规则
                if (ruleItem.DiscountType == DiscountModelType.ROUNDING)
                {
                    continue;
                }

                bool isSelect = ruleItem.Selected;
                ruleItem.Selected = true;

                // A fresh handler context is built for each item because the handlers depend on
                // which items are selected at that moment.
                DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
                handlerContext.initChoosePromotionHandlers(context, true);
                DiscountResult calResult = DiscountService.Instance.calculateWithRules(context, handlerContext);
                // The item is added only for this check and removed again, so each item is judged
                // against the default set alone, not with items tested earlier.
                resultRuleItems.Add(ruleItem);
                ruleItem.Effect = enableSupeDiscountRule(context, calResult, resultRuleItems);
                resultRuleItems.Remove(ruleItem);
                ruleItem.Selected = isSelect;
            }
            context.ExpectedRule = orgGroup;
        }

        /// <summary>
        /// Maps each composite group in the result to its rule item in selectGroup, keeping
        /// first-seen order without duplicates. Groups with no matching item are skipped.
        /// </summary>
        public List<ExpectedMatchingRuleItem> getResultRuleItems(DiscountResult result, ExpectedMatchingRule selectGroup)
        {
            List<ExpectedMatchingRuleItem> ruleItems = new List<ExpectedMatchingRuleItem>();
            List<DiscountCompositeGroup> discountCompositeGroups = result.DiscountCompositeGroups;
            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                ExpectedMatchingRuleItem ruleItem = getResultRuleItem(discountCompositeGroup, selectGroup);
                if (ruleItem == null)
                {
                    continue;
                }
                else
                {
                    if (!ruleItems.Contains(ruleItem))
                    {
                        ruleItems.Add(ruleItem);
                    }
                }
            }
            return ruleItems;
        }

        /// <summary>
        /// Matches on the model's discount type and the Uid of its promotion rule.
        /// </summary>
        private ExpectedMatchingRuleItem getResultRuleItem(DiscountCompositeGroup discountCompositeGroup, ExpectedMatchingRule selectGroup)
        {
            DiscountModel discountModel = discountCompositeGroup.DiscountModel;
            PromotionRule promotionRule = discountModel.PromotionRuleConfiguration.PromotionRule;
            return selectGroup.matchRuleItem(discountModel.DiscountModelType, promotionRule.Uid);
        }

        /// <summary>
        /// Builds a new ExpectedMatchingRule that carries only the Operated flag when the basket is
        /// empty. Otherwise it lists every rule that could apply, marks the default ones and tests
        /// the rest for Effect. The context's own ExpectedRule is put back before returning.
        /// </summary>
        public virtual ExpectedMatchingRule getEnableDiscountRules(DiscountContext context)
        {
            ExpectedMatchingRule expectedRule = new ExpectedMatchingRule();
            expectedRule.Operated = context.ExpectedRule.Operated;
            if (context.Basket.BasketItems.Count == 0)
            {
                return expectedRule;
            }
            AttachCalculator.Instance.attachBeforeCalculate(context);
            addAnyPossibleDiscountRules(context, expectedRule);

            DiscountResult result = selectDefaultDiscountRules(context, expectedRule);
            setEffectDiscountRules(context, expectedRule, result);
            return expectedRule;
        }

        /// <summary>
        /// Reuses an item from the original group, cloned so the original object is not modified,
        /// or creates a new one. Each item starts Selected and Display, with the name given here.
        /// </summary>
        private ExpectedMatchingRuleItem initRuleItemByAnyPossible(ExpectedMatchingRule orgSelectGroup, DiscountModelType modelType, long ruleUid, string ruleName)
        {
            ExpectedMatchingRuleItem ruleItem = orgSelectGroup.matchRuleItem(modelType, ruleUid);
            if (ruleItem == null)
            {
                ruleItem = new ExpectedMatchingRuleItem();
                ruleItem.DiscountType = modelType;
                ruleItem.RuleUid = ruleUid;
                ruleItem.RuleName = ruleName;
            }
            else
            {
                ruleItem = ruleItem.Clone() as ExpectedMatchingRuleItem;
                ruleItem.RuleName = ruleName;
            }
            ruleItem.Selected = true;
            ruleItem.Display = true;
            return ruleItem;
        }

        //获取所有可用规则
        private void addAnyPossibleDiscountRules(DiscountContext context, ExpectedMatchingRule selectGroup)
        {
            // Collects candidate rules into selectGroup. Each candidate is added as selected and
            // test-run against a result that is never calculated in full. It is then kept
            // deselected if its handler accepts it, or removed if not.
            ExpectedMatchingRule orgGroup = context.ExpectedRule;
            context.ExpectedRule = selectGroup;
            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            List<ExpectedMatchingRuleItem> orgSelectItems = orgGroup.getSelectedBasket();
            // The original group's selected items are added only while the handlers are chosen,
            // then removed again by reference. This way handler choice takes them into account
            // without their ending up in the new group.
            context.ExpectedRule.ExpectedRuleItems.AddRange(orgSelectItems);

            handlerContext.initChoosePromotionHandlers(context, false);
            context.ExpectedRule.ExpectedRuleItems.RemoveAll(i=>orgSelectItems.Contains(i));
            handlerContext.DoCal = false;
            DiscountResult defaultResult = new DiscountResult(context, handlerContext);

            //积分兑换商品
            List<DiscountHandler> chooseHandlers = handlerContext.getDiscountHandlers(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT);
            // Only the first point-exchange handler is tested. It gets rule Uid 0 and a fixed
            // label.
            if (chooseHandlers.Count > 0)
            {
                SingleDiscountHandler singleDiscountHandler = chooseHandlers[0] as SingleDiscountHandler;
                ExpectedMatchingRuleItem ruleItem = initRuleItemByAnyPossible(orgGroup, singleDiscountHandler.DiscountRule.getDiscountModelType(), 0L, "积分兑换商品");
                selectGroup.ExpectedRuleItems.Add(ruleItem);
                if (singleDiscountHandler.calculate(defaultResult))
                {
                    ruleItem.Selected = false;
                }
                else
                {
                    selectGroup.ExpectedRuleItems.Remove(ruleItem);
                }
            }

            //遍历选择的规则
            foreach (DiscountHandler discountHandler in handlerContext.AdjustableHandlers)
            {
                if (discountHandler is SingleDiscountHandler)
                {
                    String label = null;
                    // Among single handlers, only customer-discount and group rules become
                    // candidates. Every other single handler is skipped.
                    if (discountHandler.DiscountRule is CustomerDiscountRule)
                    {
                        label = "会员促销";
                    }
                    else if (discountHandler.DiscountRule is PromotionGroupRule)
                    {
                        label = "餐标排菜";
                    }
                    if (label == null)
                    {
                        continue;
                    }
                    ExpectedMatchingRuleItem ruleItem = initRuleItemByAnyPossible(orgGroup, discountHandler.DiscountRule.getDiscountModelType(), 0L, label);
                    selectGroup.ExpectedRuleItems.Add(ruleItem);
                    if (discountHandler.calculate(defaultResult))
                    {
                        ruleItem.Selected = false;
                    }
                    else
                    {
                        selectGroup.ExpectedRuleItems.Remove(ruleItem);
                    }
                }
                else if (discountHandler is PromotionTypeDiscountHandler)
                {
                    PromotionTypeDiscountHandler typeHandler = (PromotionTypeDiscountHandler)discountHandler;
                    PromotionDSLRule ruleTemplate = (PromotionDSLRule)typeHandler.DiscountRule;

                    foreach (PromotionRuleConfiguration promotion in typeHandler.Promotions)
                    {
                        PromotionRule promotionRule = promotion.PromotionRule;
                        ExpectedMatchingRuleItem ruleItem = initRuleItemByAnyPossible(orgGroup, ruleTemplate.getDiscountModelType(), promotionRule.Uid, promotionRule.Name);
                        // A promotion whose item is already in the group is skipped, so the same
                        // type and Uid appear only once.
                        if (selectGroup.hasRuleItem(ruleTemplate.getDiscountModelType(), promotionRule.Uid))
                        {
                            continue;
                        }
                        selectGroup.ExpectedRuleItems.Add(ruleItem);

                        if (typeHandler.calculate(defaultResult, promotion))
                        {
                            ruleItem.Selected = false;
                        }
                        else
                        {
                            selectGroup.ExpectedRuleItems.Remove(ruleItem);
                        }
                    }
                }
                else if (discountHandler is PromotionRuleDiscountHandler)
                {
                    PromotionRuleDiscountHandler ruleHandler = (PromotionRuleDiscountHandler)discountHandler;
                    PromotionDSLRule ruleTemplate = (PromotionDSLRule)ruleHandler.DiscountRule;
                    PromotionRule promotionRule = ruleHandler.Promotion.PromotionRule;
                    ExpectedMatchingRuleItem ruleItem = initRuleItemByAnyPossible(orgGroup, ruleTemplate.getDiscountModelType(), promotionRule.Uid, promotionRule.Name);
                    // The item must be in the group before calculate runs, because the handler
                    // reads the selected items from it.
                    selectGroup.ExpectedRuleItems.Add(ruleItem);//这里在使用判断是否可用，所以先放进去
                    if (ruleHandler.calculate(defaultResult))
                    {
                        ruleItem.Selected = false;
                    }
                    else
                    {
                        selectGroup.ExpectedRuleItems.Remove(ruleItem);
                    }
                }
            }
            context.ExpectedRule = orgGroup;
        }

        /// <summary>
        /// Runs the normal handlers over the whole context, then records on selectGroup which items
        /// took effect and how much each saved. The group total is set from this result, which is
        /// returned for the Effect pass.
        /// </summary>
        private DiscountResult selectDefaultDiscountRules(DiscountContext context, ExpectedMatchingRule selectGroup)
        {
            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            handlerContext.initNormalPromotionHandlers(context);
            DiscountResult result = DiscountService.Instance.calculateWithRules(context, handlerContext);

            AttachCalculator.Instance.attachAfterCalculate(context, result);

            // Money is cleared on every item first, so items the default result does not use end
            // at 0.
            for (int i = 0; i < selectGroup.ExpectedRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = selectGroup.ExpectedRuleItems[i];
                ruleItem.DiscountMoney = 0;
            }

            IList<ExpectedMatchingRuleItem> resultRuleItems = getResultRuleItems(result, selectGroup);
            for (int i = 0; i < resultRuleItems.Count; i++)
            {
                ExpectedMatchingRuleItem ruleItem = resultRuleItems[i];

                ruleItem.Selected = true;
                ruleItem.Effect = true;
                ruleItem.DiscountMoney = getDefaultResultDiscountMoney(result, ruleItem);
            }

            selectGroup.TotalAmount = result.TotalAmount;
            return result;
        }

        /// <summary>
        /// Adds up the saving of every configuration matching the item's type and rule Uid.
        /// Customer-pass combos use the combo calculation below. Items with rule Uid 0 use the
        /// money used for their discount type. Other items use the promotion money. Returns 0 when
        /// nothing matches.
        /// </summary>
        private decimal getDefaultResultDiscountMoney(DiscountResult result, ExpectedMatchingRuleItem ruleItem)
        {
            List<DiscountConfiguration> configurations = result.getPromotionRuleConfigurationCount();
            decimal discountMoney = 0;
            foreach (DiscountConfiguration configuration in configurations)
            {
                if (configuration.DiscountModelType != ruleItem.DiscountType)
                {
                    continue;
                }
                if (configuration.Configuration.PromotionRule.Uid != ruleItem.RuleUid)
                {
                    continue;
                }

                if (configuration.Configuration.isOpenCustomerPassProduct() && configuration.DiscountModelType == DiscountModelType.PROMOTION_COMBO)
                {
                    discountMoney = discountMoney + getCustomerPassComboDiscountMoney(configuration);
                }
                else
                {
                    if (ruleItem.RuleUid == 0)
                    {
                        discountMoney = discountMoney + configuration.getUsedDiscountMoney(ruleItem.DiscountType);
                    }
                    else
                    {
                        discountMoney = discountMoney + configuration.getUsedPromotionDiscountMoney();
                    }

                }
            }
            return discountMoney;
        }

        /// <summary>
        /// Saving = original total of the distinct basket items in the configuration's composites
        /// minus ComboPrice × UsedCount. For items at 30 and 50, price 60 and one use: 80 − 60 =
        /// 20. If the combo price exceeds the originals, the value is negative.
        /// </summary>
        private decimal getCustomerPassComboDiscountMoney(DiscountConfiguration credential)
        {
            PromotionComboGroup promotionCombo = (PromotionComboGroup)credential.Configuration;
            decimal moeny = promotionCombo.ComboPrice * credential.UsedCount;
            decimal eachMoney = 0;
            List<BasketItem> basketItems = new List<BasketItem>();
            foreach (DiscountCompositeGroup compositeGroup in credential.DiscountCompositeGroups)
            {
                foreach (DiscountComposite composite in compositeGroup.DiscountComposites)
                {
                    BasketItem basketItem = composite.BasketItem;
                    // A basket item shared by several composites is counted once.
                    if (!basketItems.Contains(basketItem))
                    {
                        eachMoney = eachMoney + basketItem.getTotalOriginalMoney(null, null, SubjectType.Goods);
                        basketItems.Add(basketItem);
                    }
                }
            }

            return eachMoney - moeny;
        }

        /// <summary>
        /// Tries the handlers of the item's discount type, first in BeforeAdjustableHandlers and
        /// then in AdjustableHandlers. Within each list it stops at the first handler that accepts
        /// the item. Both lists are always walked, and the result is true if either list had a
        /// handler that accepted the item.
        /// </summary>
        private bool calculateItem(DiscountContext context, DiscountResult result, ExpectedMatchingRuleItem ruleItem)
        {
            bool isResolved = false;
            foreach (DiscountHandler discountHandler in result.HandlerContext.BeforeAdjustableHandlers)
            {
                //次序隔离
                if (discountHandler.DiscountRule.getDiscountModelType() != ruleItem.DiscountType)
                {
                    continue;
                }
                if (discountHandler.calculateExpected(result, ruleItem))
                {
                    isResolved = true;
                    break;
                }
            }
            foreach (DiscountHandler discountHandler in result.HandlerContext.AdjustableHandlers)
            {
                //次序隔离
                if (discountHandler.DiscountRule.getDiscountModelType() != ruleItem.DiscountType)
                {
                    continue;
                }
                if (discountHandler.calculateExpected(result, ruleItem))
                {
                    isResolved = true;
                    break;
                }
            }
            return isResolved;
        }

        /// <summary>
        /// Mutable state of one combination search, shared by every recursion level. Callers save
        /// and restore the index, the path and the result's basket around each branch.
        /// </summary>
        private class CombineExpectedRuleCursor
        {
            private DiscountContext context;
            private DiscountResult result;
            private IList<ExpectedRuleBind> expectedRuleBinds;
            //规则计算结果
            private List<CombineResult> combineResults = new List<CombineResult>();            
            /// <summary>
            /// Index into expectedRuleBinds of the bind currently being decided.
            /// </summary>
            private int expectedRuleBindCursor = 0;
            private bool isOverLimit = false;
            //复制规则光标
            private List<ExpectedMatchingRuleItem> combineRuleCursor = new List<ExpectedMatchingRuleItem>();

            public CombineExpectedRuleCursor(DiscountContext context, DiscountResult result, IList<ExpectedRuleBind> expectedRuleBinds)
            {
                this.context = context;
                this.result = result;
                this.expectedRuleBinds = expectedRuleBinds;
            }

            public Boolean IsOverLimit
            {
                get
                {
                    return isOverLimit;
                }
            }

            public int ExpectedRuleBindCursor
            {
                get { return expectedRuleBindCursor; }
                set { expectedRuleBindCursor = value; }
            }

            public List<ExpectedMatchingRuleItem> CombineRuleCursor
            {
                get { return combineRuleCursor; }
                set { combineRuleCursor = value; }
            }



            public List<CombineResult> CombineResults
            {
                get { return combineResults; }
                set { combineResults = value; }
            }

            public IList<ExpectedRuleBind> ExpectedRuleBinds
            {
                get { return expectedRuleBinds; }
                set { expectedRuleBinds = value; }
            }

            public DiscountResult Result
            {
                get { return result; }
                set { result = value; }
            }

            public DiscountContext Context
            {
                get { return context; }
                set { context = value; }
            }

            /// <summary>
            /// Only ever sets the flag. Nothing clears it, so one cursor serves a single search.
            /// </summary>
            public void SetOverLimit()
            {
                if (!isOverLimit)
                    isOverLimit = true;
            }
        }

        /// <summary>
        /// Links one selected rule item to the rule that calculates it. The promotion is null for
        /// single rules and set for promotion-based rules.
        /// </summary>
        private class ExpectedRuleBind
        {
            private ExpectedMatchingRuleItem expectRuleItem;
            private DiscountRule discountRule;
            private PromotionRuleConfiguration promotion;

            public ExpectedRuleBind(ExpectedMatchingRuleItem expectRuleItem, DiscountRule discountRule, PromotionRuleConfiguration promotion)
            {
                this.expectRuleItem = expectRuleItem;
                this.discountRule = discountRule;
                this.promotion = promotion;
            }

            public ExpectedMatchingRuleItem ExpectRuleItem
            {
                get { return expectRuleItem; }
                set { expectRuleItem = value; }
            }

            public DiscountRule DiscountRule
            {
                get { return discountRule; }
                set { discountRule = value; }
            }

            public PromotionRuleConfiguration Promotion
            {
                get { return promotion; }
                set { promotion = value; }
            }
        }
    }
}
