/*
 * Works out which gift and product-redemption promotions a checkout basket can still match,
 * optionally taking a previous discount result into account. The public calculate looks up
 * handlers for those two model types and narrows the basket to the quantities that earlier
 * promotion-type discounts have not consumed. It then loads, filters and sorts promotion
 * configurations per DSL rule, attaches them to handlers, and asks each gift or redemption rule to
 * build matches. Narrowing subtracts consumed quantities by batch uid first and then any remainder
 * by product uid. A parallel marking pass tags items a promotion already enjoyed with a property
 * named after that promotion's uid.
 */
namespace cn.dalrerio.peltalin.checkout.discount
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using vo;
    using rule;
    using rule.promotion;
    using handler;
    using domain;
    using rule.promotion.impl;

    public class PromotionMatchCalculator
    {
        /// <summary>
        /// The single shared instance, built in the static constructor; the constructor is private,
        /// so code outside the class cannot create another.
        /// </summary>
        private static PromotionMatchCalculator instance;

        /// <summary>
        /// Model types whose presence on a previous item removes that item's quantity from the
        /// matchable basket and counts toward a promotion's used times; only filled on the
        /// singleton.
        /// </summary>
        private List<DiscountModelType> excludeModelTypes = new List<DiscountModelType>();

        /// <summary>
        /// Runs once before Instance is first read, so the exclusion list is complete before any
        /// calculate call.
        /// </summary>
        static PromotionMatchCalculator()
        {
            instance = new PromotionMatchCalculator();
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_CASH_BACK);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_COMBO);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_GIFT);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_GRADIENT_DISCOUNT);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_PRODUCT_DISCOUNT);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE);
            instance.excludeModelTypes.Add(DiscountModelType.PROMOTION_PRODUCT_REDEMPTION);
            instance.excludeModelTypes.Add(DiscountModelType.CUSTOMER_PASS_PRODUCT_DISCOUNT);
            instance.excludeModelTypes.Add(DiscountModelType.BATCH_PRICE_DISCOUNT);
        }

        private PromotionMatchCalculator()
        {
        }

        public static PromotionMatchCalculator Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Always returns a list, never null. lastResult may be null for a first pass; it is only
        /// read for exclusions, used-time counts and marking, while matches are built against a
        /// fresh DiscountResult. Promotions must be attached to handlers before the loop, because
        /// the per-handler calculate reads their Promotion and Promotions.
        /// </summary>
        public virtual List<PromotionMatch> calculate(DiscountContext context, DiscountResult lastResult)
        {
            DiscountHandlerContext handlerContext = DiscountRegistrator.Instance.initDiscountHandlerContext(context);
            List<DiscountModelType> calModelTypes = getCalModelTypes();
            List<DiscountHandler> handlers = getDiscountHandlers(handlerContext, calModelTypes);
            if (handlers.Count <= 0)
            {
                return new List<PromotionMatch>();
            }

            // A null promotion removes items consumed by any exclude-type discount, including the
            // gift and redemption promotions themselves; getCalBasket later gives a redemption
            // promotion its own items back.
            List<BasketItem> matchBis = getEnjoyMatchBasketItem(context, lastResult, null);
            // With a previous result an empty basket is not final, because getCalBasket may
            // rebuild a non-empty basket for a promotion that lastResult already holds.
            if (matchBis.Count <= 0 && lastResult == null)
            {
                return new List<PromotionMatch>();
            }

            // The set to initialise can be wider than the set calculated here, since expected rule
            // items may name other discount types whose promotions also need loading.
            List<DiscountModelType> needInitModelTypes = getNeedInitModelTypes(context, calModelTypes);
            List<DiscountHandler> needInitHandlers = getDiscountHandlers(handlerContext, needInitModelTypes);
            List<PromotionDSLRule> rules = getPromotionRules(needInitHandlers);
            Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>> resultDict = getPromotionRules(context, handlerContext, rules);
            // Must come before the handler loop, which depends on the Promotion and Promotions
            // these calls assign.
            initPromotionHandlers(needInitHandlers, resultDict);
            // Used-time counts per promotion uid; an absent uid later reads as 0 through
            // TryGetValue.
            Dictionary<long, int> usedTimeDict = initUsedTimes(context, lastResult);
            DiscountResult result = new DiscountResult(context, handlerContext);
            List<PromotionMatch> resultList = new List<PromotionMatch>();
            foreach (DiscountHandler handler in handlers)
            {
                List<PromotionMatch> matchList = calculate(context, result, lastResult, handler, matchBis, usedTimeDict);
                if (matchList != null && matchList.Any())
                {
                    resultList.AddRange(matchList);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Sums, per promotion uid, the UseCount of previous groups whose model type is in
        /// excludeModelTypes; groups of other types are skipped. Example: two PROMOTION_GIFT groups
        /// for uid 42 with use counts 1 and 2 give 42 → 3. A null lastResult yields an empty
        /// dictionary.
        /// </summary>
        private Dictionary<long, int> initUsedTimes(DiscountContext context, DiscountResult lastResult)
        {
            Dictionary<long, int> resultDict = new Dictionary<long, int>();
            if (lastResult == null)
            {
                return resultDict;
            }

            foreach (DiscountCompositeGroup group in lastResult.DiscountCompositeGroups)
            {
                long uid = group.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid;
                if (uid == 0)
                {
                    //不涉及促销
                    continue;
                }
                DiscountModelType type = group.DiscountModel.DiscountModelType;
                if (!excludeModelTypes.Contains(type))
                {
                    continue;
                }
                int useCount;
                // TryGetValue leaves useCount at 0 for a new uid, so the first group starts the
                // sum.
                resultDict.TryGetValue(uid, out useCount);
                resultDict[uid] = useCount + group.UseCount;
            }
            return resultDict;
        }

        /// <summary>
        /// Totals, keyed by batch uid, the quantity of previously discounted items carrying an
        /// exclude-type discount. When promotion is given, composites belonging to that promotion
        /// are skipped, so items consumed only by it are not excluded; when null, every composite
        /// counts. Each entry keeps the product uid of the first item seen for its batch.
        /// </summary>
        private Dictionary<long, ExpectedMatchingBasketItem> getExcludeBasketItems(DiscountResult lastResult, PromotionRuleConfiguration promotion)
        {
            Dictionary<long, ExpectedMatchingBasketItem> resultDict = new Dictionary<long, ExpectedMatchingBasketItem>();
            foreach (BasketItem bi in lastResult.DiscountBasketItems)
            {
                bool isExcludeItem = false;
                foreach (DiscountComposite composite in bi.DiscountComposites)
                {
                    DiscountModel model = composite.DiscountCompositeGroup.DiscountModel;
                    if (promotion != null && model.PromotionRuleConfiguration.PromotionRule.Uid == promotion.PromotionRule.Uid)
                    {
                        continue;
                    }
                    DiscountModelType modelType = model.DiscountModelType;
                    if (excludeModelTypes.Contains(modelType))
                    {
                        isExcludeItem = true;
                        break;
                    }
                }
                if (isExcludeItem)
                {
                    ExpectedMatchingBasketItem exItem;
                    if (!resultDict.TryGetValue(bi.BatchUid, out exItem))
                    {
                        //第一次绑定
                        exItem = new ExpectedMatchingBasketItem(bi.BatchUid, bi.ProductUid, Decimal.Zero);
                        resultDict[bi.BatchUid] = exItem;
                    }
                    // Several discounted items of one batch accumulate, e.g. 2 + 1 gives 3 to
                    // exclude.
                    exItem.Quantity += bi.Quantity;
                }
            }
            return resultDict;
        }

        /// <summary>
        /// Subtracts excluded quantities from the current basket per batch. Entries fully covered
        /// are removed; entries larger than the basket quantity stay, reduced, for the product-uid
        /// pass. Every kept item is a clone, so the context basket is not changed. Example: 3
        /// excluded for batch 10 and a basket item of 5 give a kept clone of 2; a basket item of 2
        /// is dropped instead and the entry falls to 1.
        /// </summary>
        private List<BasketItem> filterBasketItemByBatchUid(DiscountContext context, Dictionary<long, ExpectedMatchingBasketItem> excludeBasketItems)
        {
            List<BasketItem> filterBasketItems = new List<BasketItem>();
            foreach (BasketItem bi in context.Basket.BasketItems)
            {
                ExpectedMatchingBasketItem exItem;
                if (excludeBasketItems.TryGetValue(bi.BatchUid, out exItem))
                {
                    // Once the entry is removed, later basket items of the same batch fall to the
                    // else branch and are cloned whole.
                    if (bi.Quantity >= exItem.Quantity)
                    {
                        //商品数量比优惠匹配的商品多，刚剔除整个单品
                        excludeBasketItems.Remove(bi.BatchUid);
                        Decimal leaveQty = bi.Quantity - exItem.Quantity;
                        if (leaveQty > Decimal.Zero)
                        {
                            //看是否有需要剩余的商品
                            BasketItem newBi = bi.Clone();
                            newBi.Quantity = leaveQty;
                            // The clone is reset after its quantity changes, as everywhere this
                            // class rewrites a quantity.
                            newBi.initDiscounted();
                            filterBasketItems.Add(newBi);
                        }
                    }
                    else
                    {
                        //商品数量都不够，需要之后继续剔除
                        exItem.Quantity -= bi.Quantity;
                    }
                }
                else
                {
                    BasketItem newBi = bi.Clone();
                    filterBasketItems.Add(newBi);
                }
            }
            return filterBasketItems;
        }

        /// <summary>
        /// Spends exclusions the batch pass could not cover against items of the same product,
        /// whatever their batch. Leftovers are first summed per product. The list is walked
        /// backwards so RemoveAt does not shift items not yet visited. Items and list are changed
        /// in place; they are the clones from the batch pass. Example: 2 left for product 7; the
        /// last item, qty 1, is removed and 1 remains; an earlier item of qty 4 drops to 3.
        /// </summary>
        private List<BasketItem> filterBasketItemByProductUid(List<BasketItem> newBasketItems, Dictionary<long, ExpectedMatchingBasketItem> excludeBasketItems)
        {
            Dictionary<long, Decimal> exItemDict = new Dictionary<long, Decimal>();
            foreach (KeyValuePair<long, ExpectedMatchingBasketItem> kvp in excludeBasketItems)
            {
                Decimal qty;
                exItemDict.TryGetValue(kvp.Value.ProductUid, out qty);
                exItemDict[kvp.Value.ProductUid] = qty + kvp.Value.Quantity;
            }
            for (int i = newBasketItems.Count - 1; i >= 0; i--)
            {
                BasketItem bi = newBasketItems[i];
                Decimal exQty;
                if (exItemDict.TryGetValue(bi.ProductUid, out exQty))
                {
                    //相同的商品如果数量足够，就全部剔除
                    if (bi.Quantity > exQty)
                    {
                        exItemDict.Remove(bi.ProductUid);
                        bi.Quantity -= exQty;
                        bi.initDiscounted();
                    }
                    else if (bi.Quantity == exQty)
                    {
                        exItemDict.Remove(bi.ProductUid);
                        newBasketItems.RemoveAt(i);
                    }
                    else
                    {
                        //剔除商品数量都不够，还得继续剔除
                        newBasketItems.RemoveAt(i);
                        exItemDict[bi.ProductUid] = exQty - bi.Quantity;
                    }
                }
            }
            return newBasketItems;
        }

        /// <summary>
        /// Basket items still available to match. With no previous result this is a new list of the
        /// same item objects, not clones; with a previous result every returned item is a clone.
        /// </summary>
        private List<BasketItem> getEnjoyMatchBasketItem(DiscountContext context, DiscountResult lastResult, PromotionRuleConfiguration promotion)
        {
            if (lastResult == null)
            {
                return new List<BasketItem>(context.Basket.BasketItems);
            }

            Dictionary<long, ExpectedMatchingBasketItem> excludeBasketItems = getExcludeBasketItems(lastResult, promotion);
            if (excludeBasketItems.Count <= 0)
            {
                return context.Basket.BasketItems.Select(bi => bi.Clone()).ToList();
            }

            List<BasketItem> newBasketItems = filterBasketItemByBatchUid(context, excludeBasketItems);
            //经过按批次号剔除后，可能还有剩余的无法享用的商品，那么再按商品编号剔除
            if (excludeBasketItems.Count > 0)
            {
                // The return value is not needed, since the method edits newBasketItems in place.
                filterBasketItemByProductUid(newBasketItems, excludeBasketItems);
            }
            return newBasketItems;
        }

        /// <summary>
        /// Only these two types are matched here; a new list is built on each call.
        /// </summary>
        private List<DiscountModelType> getCalModelTypes()
        {
            return new List<DiscountModelType>() {
                DiscountModelType.PROMOTION_GIFT,
                DiscountModelType.PROMOTION_PRODUCT_REDEMPTION
            };
        }

        /// <summary>
        /// Handlers are appended type by type, so the main loop visits gift handlers before
        /// redemption handlers; duplicates are not removed.
        /// </summary>
        private List<DiscountHandler> getDiscountHandlers(DiscountHandlerContext handlerContext, List<DiscountModelType> modelTypes)
        {
            List<DiscountHandler> result = new List<DiscountHandler>();
            foreach (DiscountModelType modelType in modelTypes)
            {
                result.AddRange(handlerContext.getDiscountHandlers(modelType));
            }
            return result;
        }

        /// <summary>
        /// Starts from the calculation types and adds, once each, the discount type of every
        /// expected rule item that has bind items or an assign item. Promotions for those types are
        /// loaded and attached, though only calculation-type handlers are matched here.
        /// </summary>
        private List<DiscountModelType> getNeedInitModelTypes(DiscountContext context, List<DiscountModelType> calModelTypes)
        {
            List<DiscountModelType> resultList = new List<DiscountModelType>(calModelTypes);
            //优惠券兑换时，促销规则传的是券规则，有些业务场景下需要计算实际享用的促销信息（比如：优惠券和满减规则的匹配）
            foreach (ExpectedMatchingRuleItem ruleItem in context.ExpectedRule.ExpectedRuleItems)
            {
                if (ruleItem.BindItems.Count > 0 || ruleItem.AssignItem != null)
                {
                    if (!resultList.Contains(ruleItem.DiscountType))
                    {
                        resultList.Add(ruleItem.DiscountType);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// A rule handler takes the configuration whose uid equals its PromotionUid and removes it
        /// from the rule's list, so no two rule handlers take the same one. A type handler receives
        /// the list object itself, so removals by rule handlers visited later also shrink its list.
        /// Without a list, type handlers get an empty one.
        /// </summary>
        private void initPromotionHandlers(List<DiscountHandler> handlers, Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>> resultDict)
        {
            foreach (DiscountHandler handler in handlers)
            {
                if (handler is PromotionRuleDiscountHandler)
                {
                    PromotionRuleDiscountHandler ph = (PromotionRuleDiscountHandler) handler;
                    // Cleared first so a handler whose promotion is not found ends with null
                    // rather than any value it held before.
                    ph.Promotion = null;
                    List<PromotionRuleConfiguration> promotions;
                    if (resultDict.TryGetValue((PromotionDSLRule) ph.DiscountRule, out promotions))
                    {
                        // Scans from the end so the RemoveAt does not disturb the indices still to
                        // be checked; the break stops after the first match.
                        for (int i = promotions.Count - 1; i >= 0; i--)
                        {
                            PromotionRuleConfiguration promotion = promotions[i];
                            if (ph.PromotionUid == promotion.PromotionRule.Uid)
                            {
                                ph.Promotion = promotion;
                                promotions.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
                else if (handler is PromotionTypeDiscountHandler)
                {
                    PromotionTypeDiscountHandler pth = (PromotionTypeDiscountHandler) handler;
                    List<PromotionRuleConfiguration> promotions;
                    if (resultDict.TryGetValue((PromotionDSLRule) pth.DiscountRule, out promotions))
                    {
                        pth.Promotions = promotions;
                    }
                    else
                    {
                        pth.Promotions = new List<PromotionRuleConfiguration>(0);
                    }
                }
            }
        }

        /// <summary>
        /// Distinct DSL rules of rule-based and type-based handlers, in first-seen order; other
        /// handlers contribute nothing. The cast assumes those handlers always carry a
        /// PromotionDSLRule.
        /// </summary>
        private List<PromotionDSLRule> getPromotionRules(List<DiscountHandler> handlers)
        {
            List<PromotionDSLRule> resultList = new List<PromotionDSLRule>();
            foreach (DiscountHandler handler in handlers)
            {
                if (handler is PromotionRuleDiscountHandler || handler is PromotionTypeDiscountHandler)
                {
                    PromotionDSLRule rule = (PromotionDSLRule) handler.DiscountRule;
                    if (!resultList.Contains(rule))
                    {
                        resultList.Add(rule);
                    }
                }
            }
            return resultList;                
        }

        /// <summary>
        /// Queries each rule's configurations, lets the rule filter them, and sorts only non-empty
        /// lists. The count is read from the same list after filterPromotions, so filtering acts on
        /// it in place. Rules left empty are omitted, so their handlers end with a null Promotion
        /// or an empty Promotions list.
        /// </summary>
        private Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>> getPromotionRules(DiscountContext context, DiscountHandlerContext handlerContext, List<PromotionDSLRule> rules)
        {
            Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>> resultDict = new Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>>();
            foreach (PromotionDSLRule rule in rules)
            {
                List<PromotionRuleConfiguration> promotions = rule.queryPromotions(context, handlerContext);
                rule.filterPromotions(context, handlerContext, promotions);
                if (promotions.Count <= 0)
                {
                    continue;
                }
                rule.sortPromotions(context, handlerContext, promotions);
                resultDict[rule] = promotions;
            }
            return resultDict;
        }

        /// <summary>
        /// Gathers the handler's configurations: one for a rule handler, the whole list for a type
        /// handler. Returns null when there are none; the caller checks for null before adding.
        /// </summary>
        private List<PromotionMatch> calculate(DiscountContext context, DiscountResult result, DiscountResult lastResult, DiscountHandler handler, List<BasketItem> matchBis, Dictionary<long, int> usedTimeDict)
        {
            DiscountRule rule = handler.DiscountRule;
            List<PromotionRuleConfiguration> promotions = null;
            if (handler is PromotionRuleDiscountHandler)
            {
                PromotionRuleDiscountHandler prdhHandler = (PromotionRuleDiscountHandler) handler;
                if (prdhHandler.Promotion != null)
                {
                    promotions = new List<PromotionRuleConfiguration>() {
                        prdhHandler.Promotion
                    };
                }
            }
            else if (handler is PromotionTypeDiscountHandler)
            {
                PromotionTypeDiscountHandler ptdHandler = (PromotionTypeDiscountHandler) handler;
                promotions = ptdHandler.Promotions;
            }

            // A rule handler whose promotion stayed null leaves the list null, so nothing is
            // matched for it.
            if (promotions == null || !promotions.Any())
            {
                return null;
            }

            List<PromotionMatch> resultList = new List<PromotionMatch>();
            foreach (PromotionRuleConfiguration promotion in promotions)
            {
                if (rule is PromotionGiftRule)
                {
                    //赠品优惠的特殊处理，不管是否满足重复享用的条件，只要之前享用过，则不能再次匹配享用，但购物车中商品可以享用其他的优惠
                    List<BasketItem> calBis = getCalBasket(context, null, matchBis, promotion);
                    if (calBis.Count <= 0)
                    {
                        continue;
                    }
                    int usedTime;
                    // usedTime stays 0 for a promotion absent from the previous result.
                    usedTimeDict.TryGetValue(promotion.PromotionRule.Uid, out usedTime);
                    PromotionMatch pm = ((PromotionGiftRule) rule).buildPromotion(context, result, (PromotionGift) promotion, calBis, usedTime);
                    if (pm != null)
                    {
                        resultList.Add(pm);
                    }
                }
                else if (rule is PromotionProductRedemptionWithOptionPackageRule)
                {
                    //兑换的特殊处理，之前享用过的订单不能再次匹配享用，但购物车中商品可以享用其他的优惠
                    List<BasketItem> calBis = getCalBasket(context, lastResult, matchBis, promotion);
                    if (calBis.Count <= 0)
                    {
                        continue;
                    }
                    int usedTime;
                    usedTimeDict.TryGetValue(promotion.PromotionRule.Uid, out usedTime);
                    // One redemption group can yield several matches, all of which are kept.
                    List<PromotionRedemptionMatch> matchList = ((PromotionProductRedemptionWithOptionPackageRule) rule).buildPromotion(context, result,
                            (PromotionProductRedemptionGroup) promotion, calBis, usedTime);
                    if (matchList != null && matchList.Count > 0)
                    {
                        resultList.AddRange(matchList);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Copies matchBis when there is no previous result or it does not hold this promotion.
        /// Otherwise the basket is rebuilt excluding only other promotions' consumption, and the
        /// items this promotion consumed before are marked.
        /// </summary>
        private List<BasketItem> getCalBasket(DiscountContext context, DiscountResult lastResult, List<BasketItem> matchBis, PromotionRuleConfiguration promotion)
        {
            if (lastResult == null || !lastResult.hasPromotion(promotion))
            {
                //第一次计算
                return new List<BasketItem>(matchBis);
            }
            List<BasketItem> newMatchBis = getEnjoyMatchBasketItem(context, lastResult, promotion);
            return getBasketItemByMark(newMatchBis, lastResult, promotion);
        }

        /// <summary>
        /// Marks the items this promotion consumed in the previous result; a null promotion or
        /// nothing to mark returns the list unchanged. The batch pass runs first, and the product
        /// pass only if batch entries remain.
        /// </summary>
        private List<BasketItem> getBasketItemByMark(List<BasketItem> newBis, DiscountResult lastResult, PromotionRuleConfiguration promotion)
        {
            if (promotion == null)
            {
                return newBis;
            }
            Dictionary<long, ExpectedMatchingBasketItem> markBasketItems = getMarkBasketItems(lastResult, promotion);
            if (markBasketItems.Count <= 0)
            {
                return newBis;
            }

            newBis = markBasketItemByBatchUid(newBis, markBasketItems, promotion);
            if (markBasketItems.Count > 0)
            {
                newBis = markBasketItemByProductUid(newBis, markBasketItems, promotion);
            }
            return newBis;
        }

        /// <summary>
        /// Items already marked by the batch pass are passed through so they are not counted twice.
        /// When an item exceeds the marked quantity it is split into an unmarked remainder followed
        /// by a marked part. Example: 2 marked units for product 7 and an item of 5 give an
        /// unmarked clone of 3 and a marked clone of 2; an item of 1 is marked in place and 1 stays
        /// for the next item.
        /// </summary>
        private List<BasketItem> markBasketItemByProductUid(List<BasketItem> bis, Dictionary<long, ExpectedMatchingBasketItem> markBasketItems, PromotionRuleConfiguration promotion)
        {
            Dictionary<long, Decimal> emItemDict = new Dictionary<long, Decimal>();
            foreach (KeyValuePair<long, ExpectedMatchingBasketItem> kvp in markBasketItems)
            {
                Decimal qty;
                emItemDict.TryGetValue(kvp.Value.ProductUid, out qty);
                emItemDict[kvp.Value.ProductUid] = qty + kvp.Value.Quantity;
            }
            List<BasketItem> resultList = new List<BasketItem>();
            foreach (BasketItem bi in bis)
            {
                // The mark is a property named by the promotion uid as a string.
                if (bi.PropertyBag.hasProperty(promotion.PromotionRule.Uid + ""))
                {
                    resultList.Add(bi);
                    continue;
                }
                Decimal exQty;
                if (emItemDict.TryGetValue(bi.ProductUid, out exQty))
                {
                    Decimal biQty = bi.Quantity;
                    if (biQty > exQty)
                    {
                        emItemDict.Remove(bi.ProductUid);
                        BasketItem markBi = bi.Clone();
                        markBi.Quantity = biQty - exQty;
                        markBi.initDiscounted();
                        resultList.Add(markBi);

                        BasketItem enjoyBi = bi.Clone();
                        enjoyBi.Quantity = exQty;
                        enjoyBi.initDiscounted();
                        enjoyBi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(enjoyBi);
                    }
                    else if (biQty == exQty)
                    {
                        emItemDict.Remove(bi.ProductUid);
                        bi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(bi);
                    }
                    else
                    {
                        emItemDict[bi.ProductUid] = exQty - bi.Quantity;
                        bi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(bi);
                    }
                }
                else
                {
                    resultList.Add(bi);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Same splitting by batch uid. Entries not fully covered remain in markBasketItems with
        /// reduced quantity, and the caller's Count check decides whether the product pass runs.
        /// Items marked in place are clones, because getEnjoyMatchBasketItem clones when a previous
        /// result exists.
        /// </summary>
        private List<BasketItem> markBasketItemByBatchUid(List<BasketItem> bis, Dictionary<long, ExpectedMatchingBasketItem> markBasketItems, PromotionRuleConfiguration promotion)
        {
            List<BasketItem> resultList = new List<BasketItem>();
            foreach (BasketItem bi in bis)
            {
                ExpectedMatchingBasketItem markBi;
                if (markBasketItems.TryGetValue(bi.BatchUid, out markBi))
                {
                    Decimal biQty = bi.Quantity;
                    if (biQty > markBi.Quantity)
                    {
                        //此时需要兑换的可能超过一个单品的数量，需要切分
                        markBasketItems.Remove(bi.BatchUid);
                        BasketItem markBi2 = bi.Clone();
                        markBi2.Quantity = biQty - markBi.Quantity;
                        markBi2.initDiscounted();
                        resultList.Add(markBi2);

                        BasketItem enjoyBi = bi.Clone();
                        enjoyBi.Quantity = markBi.Quantity;
                        enjoyBi.initDiscounted();
                        enjoyBi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(enjoyBi);
                    }
                    else if (biQty == markBi.Quantity)
                    {
                        markBasketItems.Remove(bi.BatchUid);
                        bi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(bi);
                    }
                    else
                    {
                        markBi.Quantity -= bi.Quantity;
                        bi.PropertyBag.putProperty(promotion.PromotionRule.Uid + "", true);
                        resultList.Add(bi);
                    }
                }
                else
                {
                    resultList.Add(bi);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Totals, per batch uid, the quantity of previously discounted items that this promotion
        /// used as a gift or redemption.
        /// </summary>
        private Dictionary<long, ExpectedMatchingBasketItem> getMarkBasketItems(DiscountResult lastResult, PromotionRuleConfiguration promotion)
        {
            Dictionary<long, ExpectedMatchingBasketItem> resultDict = new Dictionary<long, ExpectedMatchingBasketItem>();
            foreach (BasketItem bi in lastResult.DiscountBasketItems)
            {
                bool markItem = false;
                foreach (DiscountComposite composite in bi.DiscountComposites)
                {
                    DiscountModel model = composite.DiscountCompositeGroup.DiscountModel;
                    if (model.PromotionRuleConfiguration.PromotionRule.Uid != promotion.PromotionRule.Uid)
                    {
                        continue;
                    }
                    DiscountModelType modelType = model.DiscountModelType;
                    DiscountType discountType = composite.DiscountType;
                    // Model type and composite discount type must agree, both gift or both
                    // redemption; a gift model composite with another discount type does not mark
                    // the item.
                    if (modelType == DiscountModelType.PROMOTION_GIFT && discountType == DiscountType.PROMOTION_GIFT || modelType == DiscountModelType.PROMOTION_PRODUCT_REDEMPTION && discountType == DiscountType.PROMOTION_PRODUCT_REDEMPTION)
                    {
                        markItem = true;
                        break;
                    }
                }
                if (markItem)
                {
                    ExpectedMatchingBasketItem bindBi;
                    if (!resultDict.TryGetValue(bi.BatchUid, out bindBi))
                    {
                        //第一次绑定
                        bindBi = new ExpectedMatchingBasketItem(bi.BatchUid, bi.ProductUid, Decimal.Zero);
                        resultDict[bi.BatchUid] = bindBi;
                    }
                    bindBi.Quantity += bi.Quantity;
                }
            }
            return resultDict;
        }
    }
}
