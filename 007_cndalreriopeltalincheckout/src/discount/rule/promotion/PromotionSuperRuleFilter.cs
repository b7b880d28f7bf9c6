/*
 * Decides which basket items a discount composite group may still take, given the groups already
 * applied, using PromotionSuperRule entries loaded from the data provider.
 * basketItemsEnjoyDiscountModel first checks the whole order against the other promotion groups
 * (enjoyOrder). It then checks each item against the groups already on it (enjoyDiscountModel,
 * enjoyProduct). Each rule has a left side (ModelType plus an optional PromotionRuleUid) and a
 * right side (SuperModelType plus whether the promotion was started by a coupon). The target picks
 * the side it matches, the other group must match the opposite side, and the rule items are
 * checked against whichever group sits on the right. Exclusion is tested before inclusion at both
 * levels.
 */
using Newtonsoft.Json;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using System.Collections.Generic;
using System.Linq;
namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /**
 * 多促销叠加规则过滤器
 */
    public class PromotionSuperRuleFilter : PromotionFilter
    {

        //数据缓存
        private List<PromotionSuperRule> rules;
        //方案调用类型
        int callOrderType = 1;
        /// <summary>
        /// Call types passed down the checks. Order-level calls (1) consider every rule and item;
        /// product-level calls (2) only those whose LevelType is 2.
        /// </summary>
        int callProductType = 2;

        public PromotionSuperRuleFilter(DiscountContext context, List<BasketItem> basketItems, List<DiscountCompositeGroup> dcgs)
            : base(context, basketItems, dcgs)
        {
            // The rule cache is shared by every check on this instance, and addSuperRules can
            // append to it later.
            this.rules = DataProviderManager.DataProvider.getPromotionSuperRules(context.UserId, context.DiscountDate.Date, null);
        }


        public override void addSuperRules(int? userId, long promotionRuleUid, long promotionCouponUid)
        {
            // Skips the load when a cached rule already has this promotion rule uid. The second
            // load passes null for the date and filters by the uid instead, unlike the
            // constructor's load.
            PromotionSuperRule find = rules.Where(i => i.PromotionRuleUid == promotionRuleUid).FirstOrDefault();

            if (find != null) //编辑是重复使用规则，无需加载
            {
                return;
            }

            List<PromotionSuperRule> items = DataProviderManager.DataProvider.getPromotionSuperRules(userId, null, promotionRuleUid);
            rules.AddRange(items);
        }


        public override List<BasketItem> basketItemsEnjoyDiscountModel(List<BasketItem> tgBasketItems, DiscountCompositeGroup tgDcg)
        {

            //对整单不适用，则整单返回空
            List<BasketItem> result = new List<BasketItem>();
            // A group refused at order level gets no items, and no item is examined.
            if (!enjoyOrder(tgDcg))
            {
                return result;
            }

            bool ret;
            // Kept items stay in input order.
            foreach (BasketItem basketItem in tgBasketItems)
            {
                //对该商品不使用，则商品不返回
                ret = enjoyDiscountModel(basketItem, tgDcg);
                if (ret)
                {
                    result.Add(basketItem);
                }
            }
            return result;
        }



        private bool enjoyOrder(DiscountCompositeGroup tgDcg)
        {

            //目标折扣方案非促销，则调用方案直接使用，无需考虑调用方案内有促销与非促销：无言现存换购方案
            if (!isPromotion(tgDcg))
            {
                // A non-promotion target skips all rule checks at order level.
                return true;
            }

            //目标折扣方案为促销
            List<DiscountCompositeGroup> promotionDcgs = dcgs.Where(i => isPromotion(i) && !isSamePromotion(tgDcg, i) && !isEnjoyThirdDiscount(i)).ToList();

            //排斥规则过滤
            if (exceptRulesGroups(tgDcg, promotionDcgs, callOrderType, rules))
            {
                // The other groups are those that are promotions, not the same promotion as the
                // target, and not flagged by isEnjoyThirdDiscount. One exclusion from any of them
                // refuses the whole order.
                return false;
            }

            //包含规则过滤
            if (includeRulesGroups(tgDcg, promotionDcgs, callOrderType, rules))
            {
                return true;
            }

            // Reached when some other group is included by no rule. With no other promotion
            // groups, includeRulesGroups returns true, so the order passes.
            return false;

        }


        private bool enjoyProduct(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg)
        {

            //双向促销
            if (isPromotion(tgDcg) && isPromotion(dcg))
            {
                //排斥规则
                if (exceptRulesGroup(tgDcg, dcg, callProductType, rules))
                {
                    // A product-level exclusion refuses the pair even if isMatchDiscountModel
                    // would accept it.
                    return false;
                }

                //包含规则
                if (includeRulesGroup(tgDcg, dcg, callProductType, rules))
                {
                    return true;
                }
            }

            //匹配类型
            if (isMatchDiscountModel(tgDcg, dcg))
            {
                // Reached for non-promotion pairs and for promotion pairs that no rule included.
                // The model match then decides.
                return true;
            }

            return false;
        }


        private bool includeRulesGroups(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, int callType, List<PromotionSuperRule> rules)
        {
            foreach (DiscountCompositeGroup dcg in dcgs)
            {
                // Every other group must be included by some rule; an empty list gives true.
                if (!includeRulesGroup(tgDcg, dcg, callType, rules))
                {
                    return false;
                }
            }

            return true;
        }



        private bool includeRulesGroup(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, List<PromotionSuperRule> rules)
        {
            // The two-argument third-discount check lets this pair through without consulting any
            // rule.
            if (isEnjoyThirdDiscount(tgDcg, dcg))
            {
                return true;
            }

            // Rules the target matches on neither side return false here, so they never include.
            foreach (PromotionSuperRule rule in rules)
            {
                if (includeRuleGroup(tgDcg, dcg, callType, rule))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Which side of a rule the target group matched: LEFT for ModelType/PromotionRuleUid,
        /// RIGHT for SuperModelType/coupon origin, NONE for neither.
        /// </summary>
        public enum MatchType { NONE, LEFT, RIGHT };

        private bool includeRuleGroup(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            // getMatchRule tries the left side first, so a target that fits both sides is treated
            // as LEFT.
            MatchType type = getMatchRule(tgDcg, rule);
            if (type == MatchType.NONE)
            {
                return false;
            }
            else if (type == MatchType.LEFT)
            {
                // Target on the left: the other group must sit on the right, and the rule items
                // are checked against that other group.
                return includeRuleGroupLeft(dcg, callType, rule);
            }
            else
            {
                // Target on the right: the other group must match the left side, and the items are
                // checked against the target itself.
                return includeRuleGroupRight(tgDcg, dcg, callType, rule);
            }
        }



        private bool includeRuleGroupRight(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            if (!isMatchSuperLeft(dcg, rule))
            {
                return false;
            }

            return includeRuleGroup(tgDcg, callType, rule);
        }


        private bool includeRuleGroupLeft(DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            if (!isMatchSuperRight(dcg, rule))
            {
                return false;
            }

            return includeRuleGroup(dcg, callType, rule);

        }


        private bool includeRuleGroup(DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            // Includes only on a positive match. A rule whose items match nothing and whose
            // SuperType is not 1 leaves this false.
            bool isPass = false;


            foreach (PromotionSuperRuleItem ruleItem in rule.Items)
            {
                //匹配调用类型
                if (!isMatchCallType(ruleItem, callType))
                {
                    continue;
                }

                //匹配规则对象
                if (!isMatchRuleItem(dcg, ruleItem))
                {
                    continue;
                }

                //符合排斥规则，则过滤
                if (ruleItem.SuperType == 2)
                {
                    // A matching item of SuperType 2 refuses at once, even if earlier items
                    // matched.
                    return false;
                }

                // Any other matching item includes, whatever its SuperType value.
                isPass = true;
            }


            //匹配调用类型
            if (isMatchCallType(rule, callType))
            {

                //破坏规则
                if (rule.SuperType == 1)
                {
                    // A rule of SuperType 1 includes regardless of its items, but only when its
                    // LevelType suits the call type. It cannot override a SuperType 2 item,
                    // because that case has already returned.
                    isPass = true;
                }
            }

            return isPass;
        }



        private bool exceptRulesGroups(DiscountCompositeGroup tgDcg, List<DiscountCompositeGroup> dcgs, int callType, List<PromotionSuperRule> rules)
        {


            foreach (DiscountCompositeGroup dcg in dcgs)
            {

                // One excluding group is enough to refuse the order.
                if (exceptRulesGroup(tgDcg, dcg, callType, rules))
                {
                    return true;
                }
            }

            return false;
        }

        private bool exceptRulesGroup(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, List<PromotionSuperRule> rules)
        {
            //对应规则叠加的查询
            foreach (PromotionSuperRule rule in rules)
            {
                // Any single rule excluding the pair decides it, even when another rule would
                // include it.
                if (exceptRuleGroup(tgDcg, dcg, callType, rule))
                {
                    return true;
                }
            }

            return false;
        }

        private bool exceptRuleGroup(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            // Uses the same side selection as includeRuleGroup; a NONE match never excludes.
            MatchType type = getMatchRule(tgDcg, rule);
            if (type == MatchType.NONE)
            {
                return false;
            }
            else if (type == MatchType.LEFT)
            {
                return exceptRuleGroupLeft(dcg, callType, rule);
            }
            else
            {
                return exceptRuleGroupRight(tgDcg, dcg, callType, rule);
            }
        }



        private bool exceptRuleGroupRight(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {

            //第一级判断是否符合查询
            if (!isMatchSuperLeft(dcg, rule))
            {
                // If the other group does not sit on the opposite side, this rule says nothing
                // about the pair.
                return false;
            }

            //第二级判断
            return exceptRuleGroup(tgDcg, callType, rule);
        }


        private bool exceptRuleGroupLeft(DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {
            //第一级判断是否符合查询
            if (!isMatchSuperRight(dcg, rule))
            {
                return false;
            }

            //第二级判断
            return exceptRuleGroup(dcg, callType, rule);
        }


        private bool exceptRuleGroup(DiscountCompositeGroup dcg, int callType, PromotionSuperRule rule)
        {

            // Per rule, this is the exact complement of the include variant. It returns true on a
            // matching SuperType 2 item, otherwise the negation of the same isPass. Example at
            // order level: items [{PromotionRuleUid 9, SuperType 0}] against a group on rule 9 set
            // isPass and return false. Against a group on rule 4 no item matches, so unless the
            // rule has SuperType 1 the result is true and the pair is excluded.
            bool isPass = false;

            //规则对象
            foreach (PromotionSuperRuleItem ruleItem in rule.Items)
            {
                //匹配调用类型
                if (!isMatchCallType(ruleItem, callType))
                {
                    continue;
                }

                //匹配规则对象
                if (!isMatchRuleItem(dcg, ruleItem))
                {
                    continue;
                }

                //符合规则，则过滤
                if (ruleItem.SuperType == 2)
                {
                    return true;
                }

                //符合规则，则不过滤
                isPass = true;
            }


            //匹配调用类型
            if (isMatchCallType(rule, callType))
            {
                //包含规则
                if (rule.SuperType == 1)
                {
                    isPass = true;
                }
            }

            // No positive match means exclusion: a rule whose sides fit but whose items name
            // neither group blocks stacking.
            return !isPass;
        }

        private bool isMatchCallType(PromotionSuperRuleItem item, int callType)
        {
            //查询调用类型为订单，则无需增加过滤
            if (callType == this.callOrderType)
            {
                return true;
            }

            // Product-level calls count only items with LevelType 2.
            return item.LevelType == 2;
        }

        private bool isMatchCallType(PromotionSuperRule rule, int callType)
        {
            //查询调用类型为订单，则无需增加过滤
            if (callType == this.callOrderType)
            {
                return true;
            }

            // Applies the same LevelType filter to the rule's own SuperType 1 shortcut.
            return rule.LevelType == 2;
        }


        private bool isMatchRuleItem(DiscountCompositeGroup dcg, PromotionSuperRuleItem ruleItem)
        {
            // Rule items name specific promotions by rule uid and are compared with the group's
            // promotion rule uid.
            long uid = dcg.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid;
            return uid == ruleItem.PromotionRuleUid;
        }


        private MatchType getMatchRule(DiscountCompositeGroup tgDcg, PromotionSuperRule rule)
        {
            if (isMatchSuperLeft(tgDcg, rule))
            {
                return MatchType.LEFT;
            }
            else if (isMatchSuperRight(tgDcg, rule))
            {
                return MatchType.RIGHT;
            }

            return MatchType.NONE;
        }

        /// <summary>
        /// Left side: the group's model type must equal ModelType. A rule PromotionRuleUid of 0
        /// accepts any promotion rule of that type.
        /// </summary>
        private bool isMatchSuperLeft(DiscountCompositeGroup dcg, PromotionSuperRule rule)
        {
            DiscountModel dm = dcg.DiscountModel;

            //匹配类型
            if (dm.DiscountModelType != rule.ModelType)
            {
                return false;
            }

            //匹配规则
            return rule.PromotionRuleUid == 0 || dm.PromotionRuleConfiguration.PromotionRule.Uid == rule.PromotionRuleUid;
        }

        /// <summary>
        /// Right side: the model type must equal SuperModelType, and isInitByCoupon must agree with
        /// IsSuperCouponType. Every other combination is no match.
        /// </summary>
        private bool isMatchSuperRight(DiscountCompositeGroup dcg, PromotionSuperRule rule)
        {
            DiscountModel dm = dcg.DiscountModel;
            PromotionRule pr = dm.PromotionRuleConfiguration.PromotionRule;
            //匹配类型
            if (dm.DiscountModelType == rule.SuperModelType)
            {

                //方案使用券
                if (rule.IsSuperCouponType)
                {
                    if (pr.isInitByCoupon())
                    {
                        return true;
                    }
                }
                else  //方案不使用券
                {
                    if (!pr.isInitByCoupon())
                    {
                        return true;
                    }
                }
            }

            return false;
        }



        /// <summary>
        /// Per item: the item must suit the target's model type, then every group already on the
        /// item must pass. An item with no discount composites passes after the type check.
        /// </summary>
        protected override bool enjoyDiscountModel(BasketItem tgBasketItem, DiscountCompositeGroup tgDcg)
        {

            DiscountModel dm = tgDcg.DiscountModel;

            //商品类型匹配
            if (!DiscountModelTypeUtil.enjoyDiscount(context, tgBasketItem, dm.DiscountModelType))
            {
                return false;
            }

            //目标促销匹配
            foreach (DiscountComposite dc in tgBasketItem.DiscountComposites)
            {

                //促销方案内的元素，无需增加，直接使用
                DiscountCompositeGroup dcg = dc.DiscountCompositeGroup;
                if (isSamePromotion(tgDcg, dcg))
                {
                    // An item already carrying the target promotion is refused, so that promotion
                    // is not applied to it twice.
                    return false;
                }

                if (!enjoyProduct(tgDcg, dcg))
                {
                    // One refusing group is enough to drop the item.
                    return false;
                }
            }
            return true;

        }
    }
}
