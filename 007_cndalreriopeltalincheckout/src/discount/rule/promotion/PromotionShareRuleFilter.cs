/*
 * Narrows the base filter with share rules loaded per user and per discount day: before an item
 * can receive a promotion, the other promotions in play must be allowed alongside it by a rule.
 * basketItemsEnjoyDiscountModel falls back to the base per-item test for non-promotion targets or
 * when no other promotion is in play. Otherwise it picks a rule with chooseShareRule, checks the
 * order-level conditions with enjoyOrder, then filters items with enjoyProduct. The matching
 * overloads compare a group's model type and promotion rule Uid with order entries, product sets,
 * exclusions or the rule itself, where Uid 0 stands for any rule of that type. A fixed table of
 * model-type pairs, filled only when rules exist, forbids some pairs on one item outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    public class PromotionShareRuleFilter : PromotionFilter
    {
        /// <summary>
        /// Values compared with rule.Type. An OrderType rule judges all the promotions through its
        /// Orders list. A ProductType rule names one model in the rule itself and allows it next to
        /// an Orders entry.
        /// </summary>
        private const int OrderType = 1;
        private const int ProductType = 2;

        /// <summary>
        /// Loaded once in the constructor; the order of this list decides which rule
        /// chooseShareRule picks.
        /// </summary>
        private List<PromotionShareRule> rules;

        /// <summary>
        /// Pairs of model types that may not sit together on one item; stays empty when no share
        /// rules were loaded.
        /// </summary>
        private List<PromotionShareRuleSpecial> specialExcludes = new List<PromotionShareRuleSpecial>();

        public PromotionShareRuleFilter(DiscountContext context, List<BasketItem> basketItems, List<DiscountCompositeGroup> dcgs)
            : base(context, basketItems, dcgs)
        {
            // Only the date part of DiscountDate is passed, so rules are looked up per day.
            rules = DataProviderManager.DataProvider.getPromotionShareRules(context.UserId, context.DiscountDate.Date);
            if (rules.Any())
            {
                initSpecialExclude();
            }
        }

        public override List<BasketItem> basketItemsEnjoyDiscountModel(List<BasketItem> tgBasketItems, DiscountCompositeGroup tgDcg)
        {
            if (!isPromotion(tgDcg))
            {
                return enjoyByNotPromotion(tgBasketItems, tgDcg);
            }
            // The other groups that count are promotions that are not the target's own promotion
            // and not third-party discounts the user switch already admits.
            List<DiscountCompositeGroup> newDcgs = dcgs.Where(i => isPromotion(i) && !isSamePromotion(tgDcg, i) && !isEnjoyThirdDiscount(i)).ToList();
            // With no such group there is nothing to share, so the base per-item test decides.
            if (!newDcgs.Any())
            {
                return enjoyByNotPromotion(tgBasketItems, tgDcg);
            }
            // chooseShareRule returns at most one rule, so this loop runs once or not at all. With
            // no rules loaded, or none matching, the result is an empty list.
            List<PromotionShareRule> orderedRules = chooseShareRule(newDcgs);
            foreach (PromotionShareRule rule in orderedRules)
            {
                if (enjoyOrder(tgDcg, newDcgs, rule))
                {
                    List<BasketItem> filteredBasketItems = enjoyProduct(tgBasketItems, tgDcg, newDcgs, rule);
                    // An empty item list is not returned here; the loop goes on to the next rule,
                    // if there is one.
                    if (filteredBasketItems.Any())
                    {
                        return filteredBasketItems;
                    }
                }
            }
            return new List<BasketItem>();
        }

        /// <summary>
        /// Walks the rules in stored order and stops at the first one that names any of the groups.
        /// An OrderType rule names a group through its Orders; a ProductType rule names it through
        /// its own model or its Orders. Rules of any other type never match.
        /// </summary>
        private List<PromotionShareRule> chooseShareRule(List<DiscountCompositeGroup> dcgs)
        {
            List<PromotionShareRule> ordered = new List<PromotionShareRule>();
            foreach (PromotionShareRule rule in rules)
            {
                Boolean matched = false;
                foreach (DiscountCompositeGroup dcg in dcgs)
                {
                    if (rule.Type == OrderType)
                    {
                        if (isMatch(dcg, null, rule.Orders))
                        {
                            matched = true;
                            break;
                        }
                    }
                    else if (rule.Type == ProductType)
                    {
                        if (isMatch(dcg, rule) || isMatch(dcg, null, rule.Orders))
                        {
                            matched = true;
                            break;
                        }
                    }
                }
                if (matched)
                {
                    ordered.Add(rule);
                    break;
                }
            }
            return ordered;
        }

        private Boolean enjoyOrder(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRule rule)
        {
            // Exclusions whose LevelType is 1 are checked first; a match on the target or on any
            // other group vetoes the rule.
            if (isExclude(tgDcg, dcgs, rule, 1))
            {
                return false;
            }
            if (rule.Type == OrderType)
            {
                // For an OrderType rule, each other group and then the target must match some
                // order entry; the SameTypeShare check sees the full group list.
                foreach (DiscountCompositeGroup dcg in dcgs)
                {
                    if (!isMatch(dcg, dcgs, rule.Orders))
                    {
                        return false;
                    }
                }
                if (isMatch(tgDcg, dcgs, rule.Orders))
                {
                    return true;
                }
            }
            else if (rule.Type == ProductType)
            {
                // A ProductType rule allows exactly one other promotion. An empty list would pass,
                // but the only caller never passes one.
                if (dcgs.Count >= 2)
                {
                    return false;
                }
                else if (dcgs.Count <= 0)
                {
                    return true;
                }
                // Either the target is the rule's own model and the other group matches an order,
                // or the other group is the rule's model and the target matches an order. Only the
                // second branch passes a list, so only it runs the SameTypeShare check. Example:
                // the rule model is type P with Uid 0 and the orders are [Q with Uid 0]; a target
                // of type P next to a group of type Q passes.
                DiscountCompositeGroup tempDcg = dcgs[0];
                if (isMatch(tgDcg, rule))
                {
                    if (isMatch(tempDcg, null, rule.Orders))
                    {
                        return true;
                    }
                }
                else if (isMatch(tempDcg, rule))
                {
                    if (isMatch(tgDcg, dcgs, rule.Orders))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The same per-item test as the base class, used when no share rule is involved.
        /// </summary>
        private List<BasketItem> enjoyByNotPromotion(List<BasketItem> tgBasketItems, DiscountCompositeGroup tgDcg)
        {
            List<BasketItem> filteredBasketItems = new List<BasketItem>();
            foreach (BasketItem tgBasketItem in tgBasketItems)
            {
                if (enjoyDiscountModel(tgBasketItem, tgDcg))
                {
                    filteredBasketItems.Add(tgBasketItem);
                }
            }
            return filteredBasketItems;
        }

        /// <summary>
        /// Keeps, in input order, the items that pass the rule-aware per-item test.
        /// </summary>
        private List<BasketItem> enjoyProduct(List<BasketItem> tgBasketItems, DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRule rule)
        {
            List<BasketItem> filteredBasketItems = new List<BasketItem>();
            foreach (BasketItem tgBasketItem in tgBasketItems)
            {
                if (enjoyDiscountModel(tgBasketItem, tgDcg, dcgs, rule))
                {
                    filteredBasketItems.Add(tgBasketItem);
                }
            }
            return filteredBasketItems;
        }

        /// <summary>
        /// An exclusion matches a group by model type and, unless its rule Uid is 0, by promotion
        /// rule Uid. A single match on the target or on any listed group excludes.
        /// </summary>
        private Boolean isExclude(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRule rule, int levelType)
        {
            foreach (PromotionShareRuleExclusion exclusion in rule.Exclusions)
            {
                if (exclusion.LevelType == levelType)
                {
                    if (isMatch(tgDcg, exclusion))
                    {
                        return true;
                    }
                    foreach (DiscountCompositeGroup dcg in dcgs)
                    {
                        if (isMatch(dcg, exclusion))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 处理组内其他规则是否匹配，如果不匹配则从列表中剔除
        /// </summary>
        /// <param name="dcg">被判断的DCG</param>
        /// <param name="dcgs">组内其他DCG</param>
        /// <param name="rule">规则</param>
        /// <param name="productSets">被判断的product数组</param>
        /// <returns>组内规则是否都已经匹配</returns>
        private Boolean handleMatch(DiscountCompositeGroup dcg, List<DiscountCompositeGroup> dcgs, PromotionShareRule rule, List<PromotionShareRuleProductSet> productSets)
        {
            // With ProductStack 0 no product set applies: the list is emptied, so later calls for
            // the same item also find nothing. With 1, stacking is allowed and the list is left as
            // is. Any other value keeps only the sets that have a product matching dcg. Example:
            // with ProductStack 2 and sets [S1, S2], a dcg that matches only a product in S2
            // leaves [S2] and returns true.
            if (rule.ProductStack == 0)
            {
                productSets.Clear();
                return false;
            }
            else if (rule.ProductStack == 1)
            {
                return true;
            }
            // Iterating backwards keeps the remaining indexes valid while items are removed.
            for (int j = productSets.Count - 1; j >= 0; j--)
            {
                PromotionShareRuleProductSet productSet = productSets[j];
                if (!isMatch(dcg, dcgs, productSet))
                {
                    productSets.RemoveAt(j);
                }
            }
            return productSets.Any();
        }

        #region DiscountModel匹配begin
        /// <summary>
        /// The model type must be equal; an exclusion Uid of 0 covers every rule of that type.
        /// </summary>
        private Boolean isMatch(DiscountCompositeGroup dcg, PromotionShareRuleExclusion exclusion)
        {
            DiscountModel discountModel = dcg.DiscountModel;
            if (discountModel.DiscountModelType != exclusion.ModelType)
            {
                return false;
            }
            return exclusion.PromotionRuleUid == 0 || discountModel.PromotionRuleConfiguration.PromotionRule.Uid == exclusion.PromotionRuleUid;
        }

        /// <summary>
        /// The same test against the rule's own model fields, used for ProductType rules.
        /// </summary>
        private Boolean isMatch(DiscountCompositeGroup dcg, PromotionShareRule rule)
        {
            DiscountModel discountModel = dcg.DiscountModel;
            if (discountModel.DiscountModelType != rule.ModelType)
            {
                return false;
            }
            return rule.PromotionRuleUid == 0 || discountModel.PromotionRuleConfiguration.PromotionRule.Uid == rule.PromotionRuleUid;
        }
        #endregion
        #region PromotionShareRuleOrder匹配begin
        /// <summary>
        /// True if any order entry matches.
        /// </summary>
        private Boolean isMatch(DiscountCompositeGroup dcg, List<DiscountCompositeGroup> dcgs, List<PromotionShareRuleOrder> orders)
        {
            foreach (PromotionShareRuleOrder order in orders)
            {
                if (isMatch(dcg, dcgs, order))
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean isMatch(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRuleOrder order)
        {
            DiscountModel tgDiscountModel = tgDcg.DiscountModel;
            if (tgDiscountModel.DiscountModelType != order.ModelType)
            {
                return false;
            }
            // An exact Uid match wins first. With a wildcard Uid 0 and SameTypeShare off, another
            // group of the same type but with a different rule Uid blocks the match. Example: for
            // a target of type X with Uid 5, a group of type X with Uid 7 gives false, while a
            // group of type X with Uid 5 is skipped. A null dcgs skips this check.
            long uid = tgDiscountModel.PromotionRuleConfiguration.PromotionRule.Uid;
            if (uid == order.PromotionRuleUid)
            {
                return true;
            }
            if (order.PromotionRuleUid == 0)
            {
                if (!order.SameTypeShare && dcgs != null)
                {
                    foreach (DiscountCompositeGroup dcg in dcgs)
                    {
                        //uid相同的也要判断因为必须在结账单里可以找到其他相同类型的优惠（如查看当前订单是否有两个商品折扣）
                        if (uid == dcg.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid)
                        {
                            continue;
                        }
                        else if (dcg.DiscountModel.DiscountModelType == tgDiscountModel.DiscountModelType)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
        #region PromotionShareRuleProductSet匹配begin
        private Boolean isMatch(DiscountCompositeGroup dcg, List<DiscountCompositeGroup> dcgs, PromotionShareRuleProductSet productSet)
        {
            foreach (PromotionShareRuleProduct product in productSet.Products)
            {
                if (isMatch(dcg, dcgs, product))
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean isMatch(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRuleProduct product)
        {
            DiscountModel tgDiscountModel = tgDcg.DiscountModel;
            if (tgDiscountModel.DiscountModelType != product.ModelType)
            {
                return false;
            }
            if (tgDiscountModel.PromotionRuleConfiguration.PromotionRule.Uid == product.PromotionRuleUid)
            {
                return true;
            }
            // Unlike the order variant, any group of the same type blocks the wildcard match,
            // whatever its Uid.
            if (product.PromotionRuleUid == 0)
            {
                if (!product.SameTypeShare && dcgs != null)
                {
                    foreach (DiscountCompositeGroup dcg in dcgs)
                    {
                        if (dcg.DiscountModel.DiscountModelType == tgDiscountModel.DiscountModelType)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 商品是否可以享受优惠
        /// </summary>
        /// <param name="tgBasketItem">被判断的商品</param>
        /// <param name="tgDcg">组内被判断的优惠</param>
        /// <param name="dcgs">组内优惠</param>
        /// <param name="rule">规则</param>
        /// <returns>被判断的商品是否享受优惠</returns>
        private Boolean enjoyDiscountModel(BasketItem tgBasketItem, DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, PromotionShareRule rule)
        {
            DiscountModel tgDiscountModel = tgDcg.DiscountModel;
            if (!DiscountModelTypeUtil.enjoyDiscount(context, tgBasketItem, tgDiscountModel.DiscountModelType))
                return false;
            // A copy, so pruning narrows the sets for this item only and leaves rule.ProductSets
            // intact.
            List<PromotionShareRuleProductSet> tempProductSets = new List<PromotionShareRuleProductSet>(rule.ProductSets);
            if (isPromotion(tgDcg))
                handleMatch(tgDcg, dcgs, rule, tempProductSets);
            // Each group already on the item must pass three checks in order. The shared list
            // shrinks again with each promotion checked, so a set survives only if it matches the
            // target and every earlier group.
            foreach (DiscountComposite discountComposite in tgBasketItem.DiscountComposites)
            {
                DiscountCompositeGroup dcgInBasketItem = discountComposite.DiscountCompositeGroup;
                if (isSamePromotion(tgDcg, dcgInBasketItem))
                {
                    return false;
                }
                //特殊的排除规则判断begin
                if (isSpecialExclude(tgDcg, dcgInBasketItem))
                {
                    return false;
                }
                if (!enjoyDiscountModel(tgDcg, dcgInBasketItem, rule, tempProductSets))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two promotions may go together if the existing one is an admitted third-party discount
        /// or a product set still matches it. handleMatch gets null here, so SameTypeShare is not
        /// checked. Any other case falls back to the base combined-model test.
        /// </summary>
        private Boolean enjoyDiscountModel(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, PromotionShareRule rule, List<PromotionShareRuleProductSet> productSets)
        {
            if (isPromotion(tgDcg) && isPromotion(dcg))
            {
                if (isEnjoyThirdDiscount(tgDcg, dcg))
                {
                    return true;
                }
                if (handleMatch(dcg, null, rule, productSets))
                {
                    return true;
                }
            }
            if (isMatchDiscountModel(tgDcg, dcg))
            {
                return true;
            }
            return false;
        }

        #region 特殊的排除规则begin
        /// <summary>
        /// Each pair is checked in both directions, so it blocks whichever of its two types is the
        /// target. Example: a PROMOTION_GRADIENT_DISCOUNT target next to an existing
        /// PROMOTION_COMBO matches the first pair in reverse.
        /// </summary>
        private Boolean isSpecialExclude(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg)
        {
            DiscountModelType tgModelType = tgDcg.DiscountModel.DiscountModelType;
            DiscountModelType modelType = dcg.DiscountModel.DiscountModelType;
            foreach (PromotionShareRuleSpecial special in specialExcludes)
            {
                //正向判断
                if (special.ModelType1 == tgModelType && special.ModelType2 == modelType)
                {
                    return true;
                }
                //反向判断
                if (special.ModelType1 == modelType && special.ModelType2 == tgModelType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs only when share rules exist. The pairs are fixed here, and the same-type pairs stop
        /// a second promotion of that kind on one item.
        /// </summary>
        private void initSpecialExclude()
        {
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_COMBO, DiscountModelType.PROMOTION_GRADIENT_DISCOUNT));
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_GRADIENT_DISCOUNT, DiscountModelType.PROMOTION_GRADIENT_DISCOUNT));
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_PRODUCT_REDEMPTION, DiscountModelType.PROMOTION_PRODUCT_REDEMPTION));
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_GIFT, DiscountModelType.PROMOTION_GIFT));
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE, DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE));
            specialExcludes.Add(new PromotionShareRuleSpecial(DiscountModelType.PROMOTION_COMBO, DiscountModelType.PROMOTION_COMBO));
        }
        #endregion
    }
}
