/*
 * Decides which basket items may still receive a given discount, judged against the discount
 * groups already attached to each item through its DiscountComposites. The constructor stores the
 * context, items and groups, and reads once, per user, whether third-party discounts may stack
 * with promotions; every check here shares that flag. basketItemsEnjoyDiscountModel tests one
 * target group against each item's existing groups for same-promotion clashes and combinability.
 * basketItemsEnjoyExceptDiscountModel rejects items that already carry any of a list of models.
 * Subclasses can override the virtual members and reuse the protected helpers.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    public class PromotionFilter
    {
        protected DiscountContext context;
        protected List<BasketItem> basketItems;
        protected List<DiscountCompositeGroup> dcgs;
        /// <summary>
        /// Set once from DiscountSwitch for the context's user; when true, an existing third-party
        /// discount does not block a promotion.
        /// </summary>
        protected bool enjoyThirdDiscount;

        /// <summary>
        /// 传入需要使用的商品和所有的优惠
        /// </summary>
        /// <param name="context">折扣上下文</param>
        /// <param name="basketItems">商品列表</param>
        /// <param name="dcgs">优惠列表</param>
        public PromotionFilter(DiscountContext context, List<BasketItem> basketItems, List<DiscountCompositeGroup> dcgs)
        {
            this.context = context;
            this.basketItems = basketItems;
            this.dcgs = dcgs;
            enjoyThirdDiscount = DiscountSwitch.thirdDiscountSuperPromotion(context.UserId);
        }

        /// <summary>
        /// Lets one filter be reused for another item list and group list; the context and the
        /// third-discount flag keep their constructor values.
        /// </summary>
        public virtual void initBasketItems(List<BasketItem> basketItems, List<DiscountCompositeGroup> dcgs)
        {
            this.basketItems = basketItems;
            this.dcgs = dcgs;
        }

        /// <summary>
        /// Has no effect here; a subclass may override it.
        /// </summary>
        public virtual void addSuperRules(int? userId, long promotionRuleUid, long promotionCouponUid)
        {
            // do nothing
        }

        /// <summary>
        /// Returns a new list, in input order, of each item that enjoyDiscountModel accepts; the
        /// input list is not changed.
        /// </summary>
        public virtual List<BasketItem> basketItemsEnjoyDiscountModel(List<BasketItem> tgBasketItems, DiscountCompositeGroup tgDcg)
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
        /// An item passes only if the type check succeeds and every group already on it is a
        /// different promotion that can be combined with the target. An item with no composites
        /// passes on the type check alone.
        /// </summary>
        protected virtual bool enjoyDiscountModel(BasketItem tgBasketItem, DiscountCompositeGroup tgDcg)
        {
            DiscountModel tgDiscountModel = tgDcg.DiscountModel;
            if (!DiscountModelTypeUtil.enjoyDiscount(context, tgBasketItem, tgDiscountModel.DiscountModelType))
                return false;
            foreach (DiscountComposite discountComposite in tgBasketItem.DiscountComposites)
            {
                DiscountCompositeGroup dcgInBasketItem = discountComposite.DiscountCompositeGroup;
                if (isSamePromotion(tgDcg, dcgInBasketItem))
                {
                    return false;
                }
                if (!isMatchDiscountModel(tgDcg, dcgInBasketItem))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 传入未参与优惠的商品和要排除的优惠，不管商品是否已经有优惠了，都排除targetDiscountModels中的优惠
        /// </summary>
        /// <param name="tgBasketItems">被判断的商品</param>
        /// <param name="tgDiscountModels">被判断的优惠</param>
        /// <returns>可以享受优惠的商品</returns>
        public virtual List<BasketItem> basketItemsEnjoyExceptDiscountModel(List<BasketItem> tgBasketItems, List<DiscountModel> tgDiscountModels)
        {
            List<BasketItem> filteredBasketItems = new List<BasketItem>();
            foreach (BasketItem tgBasketItem in tgBasketItems)
            {
                if (enjoyExceptDiscountModel(tgBasketItem, tgDiscountModels))
                {
                    filteredBasketItems.Add(tgBasketItem);
                }
            }
            return filteredBasketItems;
        }

        /// <summary>
        /// Rejects the item if any target type is not allowed for it, if any group on it has a main
        /// or uncombined model matching a target, or if a group on it is a third-party discount
        /// while the switch is off. Example: the targets are [A] and the item has a group with main
        /// model B and uncombined list [A]; the inner loop finds A and the item is rejected.
        /// </summary>
        protected bool enjoyExceptDiscountModel(BasketItem tgBasketItem, List<DiscountModel> tgDiscountModels)
        {
            foreach (DiscountModel tgDiscountModel in tgDiscountModels)
            {
                if (!DiscountModelTypeUtil.enjoyDiscount(context, tgBasketItem, tgDiscountModel.DiscountModelType))
                    return false;
            }
            foreach (DiscountComposite discountComposite in tgBasketItem.DiscountComposites)
            {
                DiscountCompositeGroup dcg = discountComposite.DiscountCompositeGroup;
                if (BasketItemUtil.isMatchDiscountModel(tgDiscountModels, dcg.DiscountModel))
                {
                    return false;
                }
                foreach (DiscountModel uncombined in dcg.UncombinedDiscountModels)
                {
                    if (BasketItemUtil.isMatchDiscountModel(tgDiscountModels, uncombined))
                    {
                        return false;
                    }
                }
                if (dcg.DiscountModel.DiscountModelType == DiscountModelType.THIRD_DISCOUNT && !enjoyThirdDiscount)
                {
                    return false;
                }
            }
            return true;
        }
        #region 优惠规则共用的一些共同方法begin
        /// <summary>
        /// Two groups are the same promotion when their models match by isMatch and both
        /// configurations point to the same promotion rule Uid; both configurations need a
        /// PromotionRule for this to run.
        /// </summary>
        protected Boolean isSamePromotion(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg)
        {
            DiscountModel discountModel = tgDcg.DiscountModel;
            PromotionRuleConfiguration ruleConfiguration = discountModel.PromotionRuleConfiguration;
            DiscountModel discountModelInBasketItem = dcg.DiscountModel;
            PromotionRuleConfiguration ruleConfigurationInBasketItem = discountModelInBasketItem.PromotionRuleConfiguration;
            return discountModelInBasketItem.isMatch(discountModel) && ruleConfigurationInBasketItem.PromotionRule.Uid == ruleConfiguration.PromotionRule.Uid;
        }

        /// <summary>
        /// The groups can be combined if any of three tests holds, in this order. First, the target
        /// is a promotion and the existing third-party discount may join it. Second, the existing
        /// model is in the target's combined list. Third, the target model is in the existing
        /// group's combined list. So it is enough for either side to list the other.
        /// </summary>
        protected Boolean isMatchDiscountModel(DiscountCompositeGroup tgDiscountCompositeGroup, DiscountCompositeGroup discountCompositeGroup)
        {
            if (isPromotion(tgDiscountCompositeGroup) && isEnjoyThirdDiscount(tgDiscountCompositeGroup, discountCompositeGroup))
            {
                return true;
            }
            if (BasketItemUtil.isMatchDiscountModel(tgDiscountCompositeGroup.CombinedDiscountModels, discountCompositeGroup.DiscountModel))
            {
                return true;
            }
            if (BasketItemUtil.isMatchDiscountModel(discountCompositeGroup.CombinedDiscountModels, tgDiscountCompositeGroup.DiscountModel))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A rule Uid of zero or less counts as not a promotion.
        /// </summary>
        protected Boolean isPromotion(DiscountCompositeGroup dcg)
        {
            return dcg.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid > 0;
        }

        /// <summary>
        /// True only when the per-user switch is on and the group itself is a third-party discount;
        /// the ThirdDiscount details are not looked at.
        /// </summary>
        protected Boolean isEnjoyThirdDiscount(DiscountCompositeGroup dcg)
        {
            return enjoyThirdDiscount && dcg.DiscountModel.DiscountModelType == DiscountModelType.THIRD_DISCOUNT;
        }

        /// <summary>
        /// 是否允许该第三方优惠带入超级规则
        /// </summary>
        protected Boolean isEnjoyThirdDiscount(DiscountCompositeGroup tgDcg, DiscountCompositeGroup dcg)
        {
            // The existing group must be a third-party discount with ThirdDiscount data. When the
            // user switch is on, that alone allows it; otherwise only a combo-group target whose
            // Uid the third discount lists is allowed. Example: the switch is off and the target
            // is a PromotionComboGroup with Uid 12; if hasComboGroupUid(12) is true the result is
            // true, and a non-combo target would give false.
            if (dcg.DiscountModel.DiscountModelType != DiscountModelType.THIRD_DISCOUNT)
            {
                return false;
            }
            ThirdDiscount thirdDiscount = dcg.DiscountModel.ThirdDiscount;
            if (thirdDiscount == null)
            {
                return false;
            }
            if (enjoyThirdDiscount)
            {
                return true;
            }
            if(tgDcg.DiscountModel.PromotionRuleConfiguration is PromotionComboGroup)
            {
                var group = tgDcg.DiscountModel.PromotionRuleConfiguration as PromotionComboGroup;
                if(thirdDiscount.hasComboGroupUid(group.Uid))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
