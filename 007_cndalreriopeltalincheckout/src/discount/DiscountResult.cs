using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// 优惠计算结果: a copy of the basket with the discount details on its lines, the discount
    /// groups (one per applied rule, coupon or card), and the totals, service fee and rounding
    /// computed from them. The context's own basket is left as it was.
    /// </summary>
    public class DiscountResult
    {
        private decimal? serviceFee;
        private decimal? rounding;

        public DiscountResult(DiscountContext context, DiscountHandlerContext handlerContext)
        {
            DiscountContext = context;
            HandlerContext = handlerContext;
            BasketCompositeGroup copy = BasketItemUtil.deepcopy(context.Basket.BasketItems);
            reset(copy.BasketItems, copy.DiscountCompositeGroups);
        }

        public DiscountContext DiscountContext { get; private set; }

        public DiscountHandlerContext HandlerContext { get; private set; }

        public List<BasketItem> DiscountBasketItems { get; private set; }

        public List<DiscountCompositeGroup> DiscountCompositeGroups { get; private set; }

        public DiscountPretreatCalculator PretreatCalculator { get; } = new DiscountPretreatCalculator();

        /// <summary>
        /// 打卡券: the punch coupon this sale earns.
        /// </summary>
        public Coupon PunchCoupon { get; set; }

        /// <summary>
        /// Whether the member discount may still apply in this result.
        /// </summary>
        public bool EnjoyCustomer { get; set; } = true;

        public bool IsOpenCache { get; set; }

        /// <summary>
        /// Puts the given lines and groups in place (a trial works on copies and puts the
        /// originals back); the stacking filter then sees them.
        /// </summary>
        public void reset(List<BasketItem> basketItems, List<DiscountCompositeGroup> discountCompositeGroups)
        {
            DiscountBasketItems = basketItems;
            DiscountCompositeGroups = discountCompositeGroups;
            if (HandlerContext != null && HandlerContext.RuleFilter != null)
            {
                HandlerContext.RuleFilter.initBasketItems(basketItems, discountCompositeGroups);
            }
        }

        public void addDiscountCompositeGroup(DiscountCompositeGroup discountCompositeGroup)
        {
            if (!DiscountCompositeGroups.Contains(discountCompositeGroup))
            {
                DiscountCompositeGroups.Add(discountCompositeGroup);
            }
        }

        public bool hasDiscountModelType(DiscountModelType discountModelType)
        {
            return DiscountCompositeGroups.Any(g => g.DiscountModel.DiscountModelType == discountModelType && g.DiscountComposites.Count > 0);
        }

        public bool hasPromotion(PromotionRuleConfiguration promotion)
        {
            return DiscountCompositeGroups.Any(g => g.DiscountComposites.Count > 0 && isSamePromotion(g, promotion));
        }

        /// <summary>
        /// How many times the promotion was applied in this result.
        /// </summary>
        public int getPromotionCount(PromotionRuleConfiguration promotion)
        {
            return DiscountCompositeGroups.Where(g => isSamePromotion(g, promotion)).Sum(g => g.UseCount);
        }

        private static bool isSamePromotion(DiscountCompositeGroup group, PromotionRuleConfiguration promotion)
        {
            PromotionRuleConfiguration configuration = group.DiscountModel.PromotionRuleConfiguration;
            if (ReferenceEquals(configuration, promotion))
            {
                return true;
            }
            return promotion.PromotionRule.Uid > 0 && configuration.PromotionRule.Uid == promotion.PromotionRule.Uid
                && configuration.PromotionCoupon.Uid == promotion.PromotionCoupon.Uid;
        }

        public ExpectedMatchedRuleItem getExpectedMatchedRuleItem(ExpectedMatchingRuleItem expectedRuleItem)
        {
            foreach (DiscountCompositeGroup group in DiscountCompositeGroups)
            {
                foreach (ExpectedMatchedRuleItem matched in group.ExpectedRuleItems)
                {
                    if (ReferenceEquals(matched.ExpectedRuleItem, expectedRuleItem))
                    {
                        return matched;
                    }
                }
            }
            return null;
        }

        #region 使用金额

        /// <summary>
        /// The discount money of the groups of the model (all groups for null).
        /// </summary>
        public decimal getUsedDiscountMoney(DiscountModel discountModel)
        {
            return DiscountCompositeGroups.Where(g => discountModel == null || g.DiscountModel.isMatch(discountModel)).Sum(g => g.getTotalDiscountMoney());
        }

        public decimal getUsedCouponDiscountMoney()
        {
            return DiscountCompositeGroups.Where(g => g.DiscountModel.PromotionRuleConfiguration.isOpenPromotionCoupon()).Sum(g => g.getTotalDiscountMoney());
        }

        public decimal getUsedPromotionDiscountMoney(PromotionRuleConfiguration promotion)
        {
            return DiscountCompositeGroups.Where(g => isSamePromotion(g, promotion)).Sum(g => g.getTotalDiscountMoney());
        }

        public decimal getPrivilegeCardDiscountMoney(long cardRuleUid)
        {
            return DiscountCompositeGroups.Where(g => g.DiscountModel.PromotionRuleConfiguration.CustomerPrivilegeRule.CardRuleUid == cardRuleUid).Sum(g => g.getTotalDiscountMoney());
        }

        /// <summary>
        /// The money of the shopping card that the discounts of its rule leave to pay.
        /// </summary>
        public decimal getShoppingCardUnpayUseMoney(ShoppingCard shoppingCard)
        {
            decimal money = 0;
            foreach (DiscountConfiguration configuration in getPromotionRuleConfigurationCount())
            {
                decimal used;
                if (configuration.getUsedShoppingCardUnpayMoneys().TryGetValue(shoppingCard, out used))
                {
                    money += used;
                }
            }
            return money;
        }

        /// <summary>
        /// The privilege card items used by the discounts, with their times.
        /// </summary>
        public List<CustomerPrivilegeCardItem> getCustomerPrivilegeCardUsedResult()
        {
            Dictionary<long, CustomerPrivilegeCardItem> used = new Dictionary<long, CustomerPrivilegeCardItem>();
            foreach (DiscountCompositeGroup group in DiscountCompositeGroups)
            {
                foreach (DiscountComposite composite in group.DiscountComposites)
                {
                    if (composite.CustomerPrivilegeCardItemId == 0)
                    {
                        continue;
                    }
                    CustomerPrivilegeCardItem item;
                    if (!used.TryGetValue(composite.CustomerPrivilegeCardItemId, out item))
                    {
                        item = new CustomerPrivilegeCardItem { id = composite.CustomerPrivilegeCardItemId, cardUid = composite.CustomerPrivilegeCardUid };
                        used[item.id] = item;
                    }
                    item.useTimes += (int)Math.Ceiling(composite.Quantity);
                    item.discountMoney += composite.DiscountMoney;
                }
            }
            return used.Values.ToList();
        }

        /// <summary>
        /// The groups gathered by rule (model type, rule, coupon, card), with their use counts.
        /// </summary>
        public List<DiscountConfiguration> getPromotionRuleConfigurationCount()
        {
            List<DiscountConfiguration> configurations = new List<DiscountConfiguration>();
            Dictionary<string, DiscountConfiguration> dict = new Dictionary<string, DiscountConfiguration>();
            foreach (DiscountCompositeGroup group in DiscountCompositeGroups)
            {
                PromotionRuleConfiguration cfg = group.DiscountModel.PromotionRuleConfiguration;
                string key = group.DiscountModel.DiscountModelType + "_" + cfg.PromotionRule.Uid + "_" + cfg.PromotionCoupon.Uid + "_"
                    + cfg.ShoppingCardRule.Uid + "_" + cfg.CashCouponRule.Uid + "_" + cfg.CustomerPrivilegeRule.CardRuleUid + "_" + cfg.CustomerPassProduct.Uid;
                DiscountConfiguration configuration;
                if (!dict.TryGetValue(key, out configuration))
                {
                    configuration = new DiscountConfiguration(DiscountContext, this, group.DiscountModel.DiscountModelType, cfg);
                    dict[key] = configuration;
                    configurations.Add(configuration);
                }
                configuration.DiscountCompositeGroups.Add(group);
                configuration.UsedCount += group.UseCount;
            }
            return configurations;
        }

        /// <summary>
        /// 积分换购使用的积分
        /// </summary>
        public decimal AppliedCustomerPoint
        {
            get { return DiscountCompositeGroups.SelectMany(g => g.DiscountComposites).Sum(c => c.CustomerPoint); }
        }

        /// <summary>
        /// 次卡优惠
        /// </summary>
        public List<DiscountCompositeGroup> PassProductDiscounts
        {
            get { return DiscountCompositeGroups.Where(g => g.DiscountModel.DiscountModelType == DiscountModelType.CUSTOMER_PASS_PRODUCT_DISCOUNT && g.DiscountComposites.Count > 0).ToList(); }
        }

        #endregion

        #region 合计

        public decimal getTotalMoney(DiscountModel model = null, DiscountMode? discountMode = null, SubjectType? subjectType = null)
        {
            return DiscountBasketItems.Sum(i => i.getTotalMoney(model, discountMode, subjectType));
        }

        public decimal getTotalFinaOffsetMoney()
        {
            return DiscountBasketItems.Sum(i => i.getTotalFinaOffsetMoney());
        }

        /// <summary>
        /// 商品应收合计(不含税、服务费)
        /// </summary>
        public decimal TotalBasketAmount
        {
            get { return DiscountBasketItems.Sum(i => i.TotalBasketAmount); }
        }

        public decimal PassProductDiscountTotalAmountWithTax
        {
            get { return DiscountBasketItems.Sum(i => i.PassProductDiscountTotalAmountWithTax); }
        }

        public decimal TotalPaidAmount
        {
            get { return DiscountBasketItems.Sum(i => i.PaidAmount); }
        }

        /// <summary>
        /// 应收合计: the lines with their tax plus the service fee with its tax; rounding shared
        /// into the lines is in it.
        /// </summary>
        public decimal TotalAmountWithShareRounding
        {
            get { return DiscountBasketItems.Sum(i => i.TotalBasketAmountWithTax) + ServiceFeeWithTax; }
        }

        /// <summary>
        /// 抹零前应收合计
        /// </summary>
        public decimal TotalAmountWithoutRounding
        {
            get
            {
                decimal sharedRounding = DiscountBasketItems.SelectMany(i => i.DiscountComposites).Where(c => c.DiscountType == DiscountType.ROUNDING).Sum(c => c.DiscountMoney);
                return TotalAmountWithShareRounding + sharedRounding;
            }
        }

        /// <summary>
        /// 应收: the amount before rounding less the rounding (positive rounding lowers it).
        /// </summary>
        public decimal TotalAmount
        {
            get { return TotalAmountWithoutRounding - Rounding; }
        }

        /// <summary>
        /// 抹零金额: positive when the customer pays less.
        /// </summary>
        public decimal Rounding
        {
            get { return rounding.GetValueOrDefault(); }
        }

        public void setRounding(decimal? rounding)
        {
            this.rounding = rounding;
        }

        #endregion

        #region 服务费

        /// <summary>
        /// 服务费: ServiceFeeRate percent of the lines' receivable (config 151 on) or of their
        /// original money.
        /// </summary>
        public decimal ServiceFee
        {
            get { return serviceFee ?? getServiceFee(DiscountBasketItems); }
        }

        public decimal ServiceTaxFee { get; set; }

        public decimal ServiceFeeWithTax
        {
            get { return ServiceFee + ServiceTaxFee; }
        }

        /// <summary>
        /// Fixes the service fee on the lines as they now stand.
        /// </summary>
        public void calPayFee()
        {
            serviceFee = getServiceFee(DiscountBasketItems);
        }

        private decimal getServiceFee(IEnumerable<BasketItem> basketItems)
        {
            decimal? rate = DiscountContext.ServiceFeeRate;
            if (rate == null || rate == 0)
            {
                return 0;
            }
            decimal baseMoney = DiscountSwitch.serviceFeeBaseOnDiscountResult(DiscountContext.UserId)
                ? basketItems.Sum(i => i.TotalBasketAmount)
                : basketItems.Sum(i => i.getTotalOriginalMoney(null, null, null));
            return NumberUtil.getMoneyAfterRound(baseMoney * rate.Value / 100);
        }

        /// <summary>
        /// The service fee, with its tax when the fee is taxed, of the given lines.
        /// </summary>
        public decimal getServiceFeeWithTax(List<BasketItem> basketItems)
        {
            decimal fee = getServiceFee(basketItems);
            if (fee != 0 && DiscountSwitch.serviceFeeLevyTax(DiscountContext.UserId) && DiscountContext.TaxFeeRate != null)
            {
                fee += BasketItemUtil.getTax(DiscountContext.IsContainsTaxFee, fee, DiscountContext.TaxFeeRate.Value);
            }
            return fee;
        }

        #endregion

        /// <summary>
        /// Merges again the lines that the promotions split and that ended with the same
        /// discounts (same group key), unless a line forbids it.
        /// </summary>
        public void mergeOrSplit()
        {
            List<BasketItem> merged = new List<BasketItem>();
            Dictionary<string, BasketItem> byKey = new Dictionary<string, BasketItem>();
            foreach (BasketItem basketItem in DiscountBasketItems)
            {
                if (basketItem.DisableMergeAndSplit != 0 || basketItem.PaidState != 0)
                {
                    merged.Add(basketItem);
                    continue;
                }
                string key = basketItem.getGroupKey() + "|" + string.Join(",", basketItem.DiscountComposites.Select(c => c.DiscountCompositeGroup.GetHashCode() + ":" + c.getMatchKey()));
                BasketItem target;
                if (byKey.TryGetValue(key, out target))
                {
                    target.mergeByQuantity(basketItem);
                    target.UsableQuantity = target.Quantity;
                    continue;
                }
                byKey[key] = basketItem;
                merged.Add(basketItem);
            }
            reset(merged, DiscountCompositeGroups);
        }
    }
}
