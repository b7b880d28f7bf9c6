using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.handler
{
    /// <summary>
    /// 优惠处理上下文: the handlers of one calculation in their order (before, adjustable, after),
    /// the filter that decides which discounts may stack, the basket sorter, and the reasons why
    /// promotions did not apply. DoCal off makes the rules only answer whether they would apply.
    /// </summary>
    public class DiscountHandlerContext
    {
        private readonly Dictionary<long, PromotionReason> promotionReasons = new Dictionary<long, PromotionReason>();

        public List<DiscountHandler> BeforeAdjustableHandlers { get; set; } = new List<DiscountHandler>();

        public List<DiscountHandler> AdjustableHandlers { get; set; } = new List<DiscountHandler>();

        public List<DiscountHandler> AfterAdjustableHandlers { get; set; } = new List<DiscountHandler>();

        public List<PromotionSortRule> SortRules { get; set; }

        public PromotionFilter RuleFilter { get; set; }

        public BasketItemSortCalculator SortCalculator { get; set; }

        public bool DoCal { get; set; } = true;

        /// <summary>
        /// Sets up the stacking filter (config 1088: "1" the super rules, "2" the share rules, else
        /// plain combinability) and, before each promotion type, a handler for every promotion
        /// that the cashier bound to basket items, and loads the promotions for an automatic
        /// calculation.
        /// </summary>
        public virtual void init(DiscountContext context)
        {
            string superPromotion = DiscountSwitch.getSuperPromotion(context.UserId);
            List<BasketItem> basketItems = context.Basket.BasketItems;
            List<DiscountCompositeGroup> dcgs = new List<DiscountCompositeGroup>();
            if (superPromotion == "1")
            {
                RuleFilter = new PromotionSuperRuleFilter(context, basketItems, dcgs);
            }
            else if (superPromotion == "2")
            {
                RuleFilter = new PromotionShareRuleFilter(context, basketItems, dcgs);
            }
            else
            {
                RuleFilter = new PromotionFilter(context, basketItems, dcgs);
            }
            SortCalculator = new BasketItemSortCalculator();

            List<DiscountHandler> handlers = new List<DiscountHandler>();
            foreach (DiscountHandler handler in AdjustableHandlers)
            {
                if (handler is PromotionTypeDiscountHandler)
                {
                    DiscountModelType modelType = handler.DiscountRule.getDiscountModelType();
                    foreach (ExpectedMatchingRuleItem ruleItem in context.ExpectedRule == null ? new List<ExpectedMatchingRuleItem>() : context.ExpectedRule.ExpectedRuleItems)
                    {
                        if (ruleItem.DiscountType != modelType || ruleItem.RuleUid <= 0 || ruleItem.BindItems.Count == 0)
                        {
                            continue;
                        }
                        PromotionRuleDiscountHandler ruleHandler = new PromotionRuleDiscountHandler(context, handler.DiscountRule, ruleItem.RuleUid);
                        ruleHandler.SortRule = ((PromotionTypeDiscountHandler)handler).SortRule;
                        handlers.Add(ruleHandler);
                    }
                }
                handlers.Add(handler);
            }
            AdjustableHandlers = handlers;
            loadPromotions(context);
        }

        /// <summary>
        /// Loads the promotions of every promotion handler for automatic calculation: each rule
        /// applies its promotions in their sorted order.
        /// </summary>
        public virtual void initNormalPromotionHandlers(DiscountContext context)
        {
            loadPromotions(context);
        }

        /// <summary>
        /// Loads the promotions for a calculation of chosen offers. With split, each promotion gets
        /// a handler of its own, so that each offer can be bound and tried by itself.
        /// </summary>
        public virtual void initChoosePromotionHandlers(DiscountContext context, bool split)
        {
            loadPromotions(context);
            if (!split)
            {
                return;
            }
            List<DiscountHandler> handlers = new List<DiscountHandler>();
            foreach (DiscountHandler handler in AdjustableHandlers)
            {
                PromotionTypeDiscountHandler typeHandler = handler as PromotionTypeDiscountHandler;
                if (typeHandler == null)
                {
                    handlers.Add(handler);
                    continue;
                }
                foreach (PromotionRuleConfiguration promotion in typeHandler.Promotions)
                {
                    PromotionRuleDiscountHandler ruleHandler = new PromotionRuleDiscountHandler(context, handler.DiscountRule, promotion.PromotionRule.Uid);
                    ruleHandler.Promotion = promotion;
                    ruleHandler.SortRule = typeHandler.SortRule;
                    handlers.Add(ruleHandler);
                }
            }
            AdjustableHandlers = handlers;
        }

        private void loadPromotions(DiscountContext context)
        {
            Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>> loaded = new Dictionary<PromotionDSLRule, List<PromotionRuleConfiguration>>();
            foreach (DiscountHandler handler in AdjustableHandlers)
            {
                PromotionDSLRule rule = handler.DiscountRule as PromotionDSLRule;
                if (rule == null || loaded.ContainsKey(rule))
                {
                    continue;
                }
                List<PromotionRuleConfiguration> promotions = rule.queryPromotions(context, this);
                rule.filterPromotions(context, this, promotions);
                rule.filterPromotionsWithBasket(context, this, promotions);
                PromotionSortRule sortRule = handler is PromotionTypeDiscountHandler ? ((PromotionTypeDiscountHandler)handler).SortRule : ((PromotionRuleDiscountHandler)handler).SortRule;
                if (sortRule != null && sortRule.PromotionRuleUids.Count > 0)
                {
                    promotions.Sort(new PromotionCustomComparator<PromotionRuleConfiguration>(context, sortRule, promotions));
                }
                else
                {
                    rule.sortPromotions(context, this, promotions);
                }
                loaded[rule] = promotions;
            }
            // Promotions bound to their own handler are taken out of the type's list.
            foreach (DiscountHandler handler in AdjustableHandlers)
            {
                PromotionRuleDiscountHandler ruleHandler = handler as PromotionRuleDiscountHandler;
                if (ruleHandler == null)
                {
                    continue;
                }
                List<PromotionRuleConfiguration> promotions = loaded[(PromotionDSLRule)handler.DiscountRule];
                ruleHandler.Promotion = promotions.FirstOrDefault(p => p.PromotionRule.Uid == ruleHandler.PromotionUid);
                if (ruleHandler.Promotion != null)
                {
                    promotions.Remove(ruleHandler.Promotion);
                }
            }
            foreach (DiscountHandler handler in AdjustableHandlers)
            {
                PromotionTypeDiscountHandler typeHandler = handler as PromotionTypeDiscountHandler;
                if (typeHandler != null)
                {
                    typeHandler.Promotions = loaded[(PromotionDSLRule)handler.DiscountRule];
                }
            }
        }

        public virtual List<DiscountHandler> getDiscountHandlers(DiscountModelType discountModelType)
        {
            List<DiscountHandler> handlers = new List<DiscountHandler>();
            foreach (DiscountHandler handler in BeforeAdjustableHandlers.Concat(AdjustableHandlers).Concat(AfterAdjustableHandlers))
            {
                if (handler.DiscountRule.getDiscountModelType() == discountModelType)
                {
                    handlers.Add(handler);
                }
            }
            return handlers;
        }

        /// <summary>
        /// The place of a rule (of a promotion, for the promotion rules; ruleUid 0 for any) in the
        /// order of calculation, or -1.
        /// </summary>
        public virtual int getPosition(DiscountModelType discountModelType, long ruleUid)
        {
            int position = 0;
            foreach (DiscountHandler handler in BeforeAdjustableHandlers.Concat(AdjustableHandlers).Concat(AfterAdjustableHandlers))
            {
                bool sameType = handler.DiscountRule.getDiscountModelType() == discountModelType;
                if (handler is PromotionTypeDiscountHandler)
                {
                    foreach (PromotionRuleConfiguration promotion in ((PromotionTypeDiscountHandler)handler).Promotions)
                    {
                        if (sameType && (ruleUid == 0 || promotion.PromotionRule.Uid == ruleUid))
                        {
                            return position;
                        }
                        position++;
                    }
                    continue;
                }
                if (handler is PromotionRuleDiscountHandler)
                {
                    if (sameType && (ruleUid == 0 || ((PromotionRuleDiscountHandler)handler).PromotionUid == ruleUid))
                    {
                        return position;
                    }
                }
                else if (sameType)
                {
                    return position;
                }
                position++;
            }
            return -1;
        }

        /// <summary>
        /// 记录促销未生效原因; the last reason of a rule is kept.
        /// </summary>
        public virtual void addPromotionReason(PromotionReason reason)
        {
            if (reason == null || reason.Configuration == null)
            {
                return;
            }
            promotionReasons[reason.Configuration.PromotionRule.Uid] = reason;
        }

        /// <summary>
        /// A reason found while calculating counts only when the calculation is real, not a trial.
        /// </summary>
        public virtual void addPromotionReason(DiscountResult result, PromotionReason reason)
        {
            if (!DoCal)
            {
                return;
            }
            addPromotionReason(reason);
        }

        public virtual PromotionReason getPromotionReason(PromotionRule promotionRule)
        {
            PromotionReason reason;
            return promotionReasons.TryGetValue(promotionRule.Uid, out reason) ? reason : null;
        }

        public virtual void removePromotionReason(PromotionRuleConfiguration configuration)
        {
            promotionReasons.Remove(configuration.PromotionRule.Uid);
        }
    }
}
