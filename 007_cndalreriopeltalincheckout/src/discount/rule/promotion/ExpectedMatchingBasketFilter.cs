/*
 * Works out how much of each basket line is still usable for the current discount rule, after
 * setting aside the quantities that other selected expected-matching rules will need. The public
 * filter drops some lines and resets UsableQuantity. It then walks the selected rule items in
 * handler position order, so the current rule's own needs land in CurQtyDict before any later rule
 * reads them. Rules placed before the current one (only when FilterBefore is set) or after it
 * reserve quantities into a line-to-quantity dictionary, filled greedily by bind items and then
 * assign items, which is then subtracted from UsableQuantity. To learn which lines also enjoy the
 * current rule, the current rule's discount group is appended to each line and then popped off
 * again, so those two calls must stay paired.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.discount.handler;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    public class ExpectedMatchingBasketFilter
    {
        /**
         * 期望匹配规则商品过滤 and 提出顺价商品 and 统计已用商品数量
         */
        public static List<BasketItem> filter(BasketFilterContext filterContext)
        {
            // The result is a new list, but it holds the same BasketItem objects as
            // filterContext.BasketItems, so UsableQuantity changes made through either list show
            // up in both.
            List<BasketItem> basketItems = filterContext.BasketItems.Where(i => filterBasket(filterContext, i)).ToList();
            List<ExpectedMatchingRuleItem> expectRuleItems;
            if (basketItems.Count <= 0)
            {
                return basketItems;
            }
            // Every kept line starts fully usable; each early return below hands back the lines at
            // full quantity with nothing reserved.
            basketItems.ForEach(i => i.UsableQuantity = i.Quantity);
            if (DiscountSwitch.getSuperPromotion(filterContext.Context.UserId) == "2")       // 超级优惠不发生数量占用
            {
                return basketItems;
            }
            expectRuleItems = filterContext.Context.ExpectedRule.getSelectedBasket();
            if (expectRuleItems.Count <= 0)
            {
                return basketItems;
            }
            // When the only selected rule is the current one, nothing else can compete for
            // quantity.
            if (expectRuleItems.Count == 1 && filterContext.ExpectedRuleItem != null 
                && expectRuleItems.Contains(filterContext.ExpectedRuleItem))        // 只有当前规则
            {
                return basketItems;
            }
            initCurPosition(filterContext);
            // The sort is ascending by handler position, so the item at the current position is
            // handled before any later item. filterAfterBasket depends on this, because it reads
            // CurQtyDict, which filterCurBasket fills.
            expectRuleItems.Sort(new ExpectRuleItemComparator(filterContext, expectRuleItems));
            foreach (var expectRuleItem in expectRuleItems)
            {
                filter(filterContext, expectRuleItem);
            }
            // Lines whose whole quantity was reserved by other rules are dropped. A line that was
            // skipped by occupyQty, or only partly reserved, keeps a nonzero UsableQuantity and
            // stays in.
            return basketItems.Where(i => i.UsableQuantity != 0).ToList();
        }

        /// <summary>
        /// A line is kept if it still has a nonzero total, has a zero original total, belongs to a
        /// combo promotion, or matched no discount model. The only line dropped is one whose total
        /// is zero while its original total is not, and which has some discount model.
        /// </summary>
        private static bool filterBasket(BasketFilterContext filterContext, BasketItem bi)
        {
            if (bi.getTotalMoney(null, null, null) != 0)          // 实价商品
            {
                return true;
            }
            if (bi.getTotalOriginalMoney(null, null, null) == 0)  // 空商品
            {
                return true;
            }
            if (filterContext.Promotion != null && DiscountModelTypeUtil.getDiscountModelType(filterContext.Promotion.PromotionRule.Type) ==
                DiscountModelType.PROMOTION_COMBO)      // 搭配规则根据规则情况判断
            {
                return true;
            }
            if (!bi.hasAnyDiscountModel())      // 没命中任何规则
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When there is no promotion, uid 0 is used for the position lookup. CurPosition must be
        /// set before any call to filter(filterContext, item), which compares against it.
        /// </summary>
        private static void initCurPosition(BasketFilterContext filterContext)
        {
            filterContext.CurPosition = filterContext.Result.HandlerContext.getPosition(filterContext.DiscountRule.getDiscountModelType(),
                    filterContext.Promotion?.PromotionRule.Uid ?? 0);
        }

        /// <summary>
        /// Returns the lines the expected rule would act on, and the lines among them that would
        /// also enjoy the current rule. basketItems is narrowed cumulatively: each handler filters
        /// the output of the previous one. calBasketItems keeps only the result of the last handler
        /// that had lines left, and stays null if none did.
        /// </summary>
        private static ExpectBasket getExpectBasket(BasketFilterContext filterContext, ExpectedMatchingRuleItem expectRuleItem)
        {
            List<BasketItem> calBasketItems = null;
            List<BasketItem> basketItems = filterContext.BasketItems;
            DiscountContext context = filterContext.Context;
            DiscountHandlerContext handlerContext = filterContext.Result.HandlerContext;
            List<DiscountHandler> handlers = handlerContext.getDiscountHandlers(expectRuleItem.DiscountType);
            foreach (var discountRuleHandler in handlers)
            {
                DiscountRule curRule = discountRuleHandler.DiscountRule;
                // Single-rule handlers are not checked against expectRuleItem.RuleUid, so every
                // single handler of the requested discount type narrows the list.
                if (discountRuleHandler is SingleDiscountHandler)
                {
                    SingleDiscountRule singleDiscountRule = (SingleDiscountRule)curRule;
                    basketItems = singleDiscountRule.filterBasketItems(context, handlerContext, basketItems);
                    if (basketItems.Count > 0)      // 单品规则商品过滤
                    {
                        // The current rule's composite is attached only while
                        // basketItemsEnjoyDiscountModel is evaluated, then detached straight away.
                        // This keeps the lines' DiscountComposites as they were before the call.
                        DiscountCompositeGroup curDiscount = addCurDiscount(filterContext, basketItems);
                        DiscountCompositeGroup discountCompositeGroup = singleDiscountRule.initDiscountCompositeGroup(context);
                        calBasketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
                        removeCurDiscount(basketItems, curDiscount);
                    }
                    continue;
                }
                if (discountRuleHandler is PromotionRuleDiscountHandler)
                {
                    PromotionRuleDiscountHandler promotionDiscountRuleHandler = (PromotionRuleDiscountHandler)discountRuleHandler;
                    PromotionRuleConfiguration promotionRule = promotionDiscountRuleHandler.Promotion;
                    if (promotionRule == null)
                    {
                        continue;
                    }
                    // Handlers for other promotions of the same discount type are skipped. Only
                    // the promotion named by the expected item filters the basket.
                    if (promotionRule.PromotionRule.Uid != expectRuleItem.RuleUid)
                    {
                        continue;
                    }
                    PromotionDSLRule promotionDSLRule = (PromotionDSLRule)curRule;

                    basketItems = promotionDSLRule.filterBasketItems(context, handlerContext, promotionRule, basketItems, expectRuleItem);
                    if (basketItems.Count > 0)      // 促销规则商品过滤
                    {
                        DiscountCompositeGroup curDiscount = addCurDiscount(filterContext, basketItems);
                        DiscountCompositeGroup discountCompositeGroup = promotionDSLRule.initDiscountCompositeGroup(context, promotionRule, false);
                        calBasketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
                        removeCurDiscount(basketItems, curDiscount);
                    }
                    continue;
                }
                if (discountRuleHandler is PromotionTypeDiscountHandler)       // 优惠活动规则
                {
                    PromotionTypeDiscountHandler promotionTypeDiscountHandler = (PromotionTypeDiscountHandler)discountRuleHandler;
                    foreach (var promotionRule in promotionTypeDiscountHandler.Promotions)
                    {
                        if (promotionRule.PromotionRule.Uid != expectRuleItem.RuleUid)
                        {
                            continue;
                        }
                        PromotionDSLRule promotionDSLRule = (PromotionDSLRule)curRule;
                        basketItems = promotionDSLRule.filterBasketItems(context, handlerContext, promotionRule, basketItems, expectRuleItem);
                        if (basketItems.Count > 0)      // 优惠活动规则商品过滤
                        {
                            DiscountCompositeGroup curDiscount = addCurDiscount(filterContext, basketItems);
                            DiscountCompositeGroup discountCompositeGroup = promotionDSLRule.initDiscountCompositeGroup(context, promotionRule, false);
                            calBasketItems = handlerContext.RuleFilter.basketItemsEnjoyDiscountModel(basketItems, discountCompositeGroup);
                            removeCurDiscount(basketItems, curDiscount);
                        }
                        // Only the first promotion whose uid matches is used. After it, the loop
                        // moves on to the next handler.
                        break;
                    }
                }
            }
            return new ExpectBasket(basketItems, calBasketItems);
        }
        /**
         * 各规则能享受到的逻辑价格商品转导折扣单元后, 猜猜当前规则优惠单元要优惠的商品
         */
        private static DiscountCompositeGroup addCurDiscount(BasketFilterContext filterContext, List<BasketItem> bis)
        {
            DiscountCompositeGroup discountCompositeGroup = null;
            // The group is built from the current rule, not the expected one. A rule that is
            // neither single nor DSL yields null, and removeCurDiscount then does nothing.
            if (filterContext.DiscountRule is SingleDiscountRule)
            {
                SingleDiscountRule singleDiscountRule = (SingleDiscountRule)filterContext.DiscountRule;
                discountCompositeGroup = singleDiscountRule.initDiscountCompositeGroup(filterContext.Context);
            }
            else if (filterContext.DiscountRule is PromotionDSLRule)
            {
                PromotionDSLRule promotionDSLRule = (PromotionDSLRule)filterContext.DiscountRule;
                discountCompositeGroup = promotionDSLRule.initDiscountCompositeGroup(filterContext.Context, filterContext.Promotion, false);
            }
            if (discountCompositeGroup == null)
            {
                return null;
            }
            foreach (var bi in bis)
            {
                DiscountComposite discountComposite = new DiscountComposite(discountCompositeGroup, bi);
                discountCompositeGroup.addDiscountComposite(discountComposite);
                // The composite is appended last, which removeCurDiscount relies on when it pops
                // the last entry.
                bi.DiscountComposites.Add(discountComposite);
            }
            return discountCompositeGroup;
        }

        /**
         * @param bis
         * @param dcg 删除当前规则的优惠单元，即当前规则没有优惠任何商品
         */
        private static void removeCurDiscount(List<BasketItem> bis, DiscountCompositeGroup dcg)
        {
            // Null means addCurDiscount attached nothing.
            if (dcg == null)
            {
                return;
            }
            foreach (var discountComposite in dcg.DiscountComposites)
            {
                BasketItem basketItem = discountComposite.BasketItem;
                // This pops the last composite rather than searching for this one. It is correct
                // only while nothing else was appended to the line between addCurDiscount and this
                // call.
                basketItem.DiscountComposites.RemoveAt(basketItem.DiscountComposites.Count - 1);
                discountComposite.DiscountCompositeGroup = null;
                discountComposite.BasketItem = null;
            }
            // Clearing after the loop leaves the group empty, with every composite detached from
            // both its group and its line.
            dcg.DiscountComposites.Clear();
        }

        private class ExpectRuleItemComparator : IComparer<ExpectedMatchingRuleItem>
        {
            /// <summary>
            /// Positions are looked up once per item in the constructor, so Compare needs no
            /// handler context. Compare throws if it is given an item that was not in the
            /// constructor's list.
            /// </summary>
            private Dictionary<ExpectedMatchingRuleItem, int> posDict = new Dictionary<ExpectedMatchingRuleItem, int>();

            public ExpectRuleItemComparator(BasketFilterContext filterContext, List<ExpectedMatchingRuleItem> expectRuleItems)
            {
                foreach (var expectRuleItem in expectRuleItems)
                {
                    int position = filterContext.Result.HandlerContext.getPosition(expectRuleItem.DiscountType, expectRuleItem.RuleUid);
                    posDict[expectRuleItem] = position;
                }
            }

            public int Compare(ExpectedMatchingRuleItem l, ExpectedMatchingRuleItem r)
            {
                int l_position = posDict[l];
                int r_position = posDict[r];
                // A negative result puts the lower handler position first. For example, positions
                // 3 and 7 give -4, so the item at 3 sorts first.
                return l_position - r_position;
            }
        }

        /// <summary>
        /// The expected item's handler position, compared with CurPosition, decides whether its
        /// reservations are taken before, as, or after the current rule's.
        /// </summary>
        private static void filter(BasketFilterContext filterContext, ExpectedMatchingRuleItem expectedItem)
        {
            int position = filterContext.Result.HandlerContext.getPosition(expectedItem.DiscountType, expectedItem.RuleUid);
            // The rule was not hit, so it reserves nothing.
            if (position == -1)     // 规则未中
            {
                return;
            }
            // Earlier rules reserve quantity only when FilterBefore is set; otherwise they are
            // ignored.
            if (position < filterContext.CurPosition)       // 前
            {
                if (filterContext.FilterBefore)
                {
                    filterBeforeBasket(filterContext, expectedItem);
                }
                return;
            }
            if (position == filterContext.CurPosition) // 同当前
            {
                filterCurBasket(filterContext, expectedItem);
                return;
            }
            filterAfterBasket(filterContext, expectedItem);     // 后
        }

        /// <summary>
        /// A later rule may take only what remains after the current rule's own needs. That is why
        /// CurQtyDict is passed in and subtracted from each line's available quantity.
        /// </summary>
        private static void filterAfterBasket(BasketFilterContext filterContext, ExpectedMatchingRuleItem expectedItem)
        {
            ExpectBasket expectBasket = getExpectBasket(filterContext, expectedItem);
            if (expectBasket.BasketItems.Count <= 0)
            {
                return;
            }
            Dictionary<BasketItem, decimal> needOccupyItems = getNeedOccupyItems(expectedItem, expectBasket.BasketItems, filterContext.CurQtyDict);
            // Lines that would also enjoy the current rule are not taken from it. Their
            // reservations are removed before being applied.
            releaseEnjoyQty(needOccupyItems, expectBasket.EnjoyCurBasketItems);
            occupyQty(filterContext, needOccupyItems);
        }

        /// <summary>
        /// Unlike the before and after cases, this uses the unfiltered filterContext.BasketItems,
        /// and it only records needs in CurQtyDict. UsableQuantity is left unchanged, so the
        /// current rule keeps those units while later rules are kept away from them.
        /// </summary>
        private static void filterCurBasket(BasketFilterContext filterContext, ExpectedMatchingRuleItem expectedItem)
        {
            ExpectBasket expectBasket = new ExpectBasket(filterContext.BasketItems, null);
            Dictionary<BasketItem, decimal> needOccupyItems = getNeedOccupyItems(expectedItem, expectBasket.BasketItems, null);
            filterContext.CurQtyDict = needOccupyItems;
        }

        private static void filterBeforeBasket(BasketFilterContext filterContext, ExpectedMatchingRuleItem expectedItem)
        {
            ExpectBasket expectBasket = getExpectBasket(filterContext, expectedItem);
            if (expectBasket.BasketItems.Count <= 0)
            {
                return;
            }
            // Earlier rules reserve without regard to CurQtyDict, so they take priority over the
            // current rule's needs.
            Dictionary<BasketItem, decimal> needOccupyItems = getNeedOccupyItems(expectedItem, expectBasket.BasketItems, null);
            releaseEnjoyQty(needOccupyItems, expectBasket.EnjoyCurBasketItems);
            occupyQty(filterContext, needOccupyItems);
        }

        private class ExpectBasket
        {
            public List<BasketItem> BasketItems { get; set; } 
            /// <summary>
            /// Null when no handler left any lines, which releaseEnjoyQty treats as nothing to
            /// release.
            /// </summary>
            public List<BasketItem> EnjoyCurBasketItems { get; set; }

            public ExpectBasket(List<BasketItem> basketItems, List<BasketItem> enjoyCurBasketItems)
            {
                BasketItems = basketItems;
                EnjoyCurBasketItems = enjoyCurBasketItems;
            }
        }

        /// <summary>
        /// Bind items reserve first and assign items second, both into the same dictionary. Assign
        /// items therefore see the units already claimed by bind items through hasOccupyQty.
        /// </summary>
        private static Dictionary<BasketItem, decimal> getNeedOccupyItems(ExpectedMatchingRuleItem expectedItem, List<BasketItem> basketItems, Dictionary<BasketItem, decimal> curOccupyQtyDict)
        {
            Dictionary<BasketItem, decimal> needOccupyItems = new Dictionary<BasketItem, decimal>();

            Dictionary<long, List<BasketItem>> itemByBatchUids = BasketItemUtil.groupItemsByBatchUid(basketItems);
            Dictionary<long, List<BasketItem>> itemByProductUids = BasketItemUtil.groupItemsByProductUid(basketItems);
            occupyBindItems(expectedItem, needOccupyItems, itemByBatchUids, itemByProductUids, curOccupyQtyDict);

            occupyAssignItem(expectedItem, needOccupyItems, itemByBatchUids, curOccupyQtyDict);
            return needOccupyItems;
        }

        /// <summary>
        /// Iterates the full context basket. Lines with no usable quantity left are skipped even if
        /// a reservation names them.
        /// </summary>
        static void occupyQty(BasketFilterContext filterContext, Dictionary<BasketItem, decimal> occupyItems)
        {
            if (occupyItems.Count <= 0)
            {
                return;
            }
            foreach (var bi in filterContext.BasketItems)
            {
                if (bi.UsableQuantity <= 0)
                {
                    continue;
                }
                if (!occupyItems.TryGetValue(bi, out decimal occupyQty))
                {
                    continue;
                }
                // Reservations are capped by each line's available quantity when they are
                // computed. For example, UsableQuantity 5 with 3 reserved leaves 2.
                bi.UsableQuantity -= occupyQty;
            }
        }

        static void releaseEnjoyQty(Dictionary<BasketItem, decimal> occupyItems, List<BasketItem> enjoyCurBasketItems)
        {
            if (enjoyCurBasketItems == null || enjoyCurBasketItems.Count <= 0)
            {
                return;
            }
            foreach (var bi in enjoyCurBasketItems)
            {
                // Remove on a missing key does nothing, so lines that were never reserved are
                // ignored.
                occupyItems.Remove(bi);
            }
        }

        /// <summary>
        /// Assign items are keyed by batch uid. A batch not present in the basket is skipped, and
        /// no shortfall is recorded.
        /// </summary>
        private static void occupyAssignItem(ExpectedMatchingRuleItem expectedItem, Dictionary<BasketItem, decimal> occupyItems, Dictionary<long, List<BasketItem>> itemByBatchUids, Dictionary<BasketItem, decimal> curOccupyQtyDict)
        {
            foreach (var assignBasketItem in expectedItem.AssignItem.BasketItems)
            {
                if (!itemByBatchUids.TryGetValue(assignBasketItem.Key, out List<BasketItem> selectItems))
                {
                    continue;
                }
                decimal occupyQuantity = assignBasketItem.Value.Quantity;
                // 分配商品消耗掉指定批次商品即可
                occupyBasketItems(selectItems, occupyItems, occupyQuantity, curOccupyQtyDict);
            }
        }

        private static void occupyBindItems(ExpectedMatchingRuleItem expectedItem, 
                Dictionary<BasketItem, decimal> occupyItems, 
                Dictionary<long, List<BasketItem>> itemByBatchUids,
                Dictionary<long, List<BasketItem>> itemByProductUids,
                Dictionary<BasketItem, decimal> curOccupyQtyDict)
        {
            // Each bind item chooses by MatchType whether its entries find basket lines by product
            // uid or by batch uid.
            foreach (ExpectedMatchingBindItem bindItem in expectedItem.BindItems)
            {
                SortedList<string, ExpectedMatchingBasketItem> bindBasketItems = bindItem.BasketItems;
                foreach (var bindBasketItem in bindBasketItems)
                {
                    List<BasketItem> selectItems;
                    if (bindItem.MatchType == ExpectMatchBasketType.ProductUid)
                    {
                        if (!itemByProductUids.TryGetValue(bindBasketItem.Value.ProductUid, out selectItems))
                        {
                            continue;
                        }
                    }
                    else // BatchUid
                    {
                        if (!itemByBatchUids.TryGetValue(bindBasketItem.Value.BatchUid, out selectItems))
                        {
                            continue;
                        }
                    }
                    // The quantity per match is scaled by how many times the bind matched. For
                    // example, Quantity 2 with MatchCount 3 reserves 6 units across the group.
                    decimal occupyQuantity = bindBasketItem.Value.Quantity * bindItem.MatchCount;
                    occupyBasketItems(selectItems, occupyItems, occupyQuantity, curOccupyQtyDict);
                }
            }
        }

        /// <summary>
        /// Claims greedily in the group's list order and stops once the request is met. Any
        /// shortfall left when the group runs out is dropped.
        /// </summary>
        private static void occupyBasketItems(List<BasketItem> selectItems, Dictionary<BasketItem, decimal> occupyItems, decimal occupyQuantity, Dictionary<BasketItem, decimal> curOccupyQtyDict)
        {
            foreach (var selectItem in selectItems)
            {
                occupyQuantity = occupyBasketItem(selectItem, occupyItems, occupyQuantity, curOccupyQtyDict);
                if (occupyQuantity <= 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns how much of occupyQuantity is still unclaimed after this line. Available
        /// quantity is UsableQuantity minus the current rule's reservation minus what this
        /// dictionary already holds for the line.
        /// </summary>
        private static decimal occupyBasketItem(BasketItem selectItem, Dictionary<BasketItem, decimal> occupyItems, decimal occupyQuantity, Dictionary<BasketItem, decimal> curOccupyQtyDict)
        {
            decimal selectItemQty = selectItem.UsableQuantity;
            if (curOccupyQtyDict != null && curOccupyQtyDict.TryGetValue(selectItem, out decimal curOccupyQty))
            {
                selectItemQty -= curOccupyQty;
            }
            if (occupyItems.TryGetValue(selectItem, out decimal hasOccupyQty))
            {
                selectItemQty -= hasOccupyQty;
            }
            // A line with nothing available passes the whole request on to the next line.
            if (selectItemQty == 0)
            {
                return occupyQuantity;
            }
            // For example, UsableQuantity 5, current reservation 1 and 1 already claimed leave 3.
            // A request of 2 is fully met here: the line's total becomes 3 and the method returns
            // 0.
            if (selectItemQty >= occupyQuantity)
            {
                occupyItems[selectItem] = hasOccupyQty + occupyQuantity;
                return 0;
            }
            // With the same 3 available, a request of 4 claims all 3, giving the line a total of
            // 4, and returns 1 for the next line in the group.
            occupyItems[selectItem] = hasOccupyQty + selectItemQty;
            return occupyQuantity - selectItemQty;
        }
    }
}
