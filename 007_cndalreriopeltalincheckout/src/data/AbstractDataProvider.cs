/*
 * Supplies the checkout's data lookups as abstract methods for a concrete provider to implement,
 * and adds three concrete helpers built on them. Two virtual filters each call one abstract lookup
 * and keep only the entries whose uid appears in a list the caller passes in.
 * initPromotionProductSelectionRules walks a promotion list twice. The first pass gathers every
 * positive selection-rule uid. Those rules are then fetched in one batch from the static
 * DataProviderManager.DataProvider, and the second pass writes each rule back onto the promotion
 * that named it. The batch call goes through that global provider rather than this instance, so
 * the global must be set first.
 */
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using System;
using System.Collections;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.data
{
    /// <summary>
    /// Subclasses must implement every abstract lookup. The two virtual filters can be overridden,
    /// and by default each calls its abstract source once per call.
    /// </summary>
    public abstract class AbstractDataProvider : DataProvider
    {
        /// <summary>
        /// 取得userConfig值
        /// </summary>
        /// @since 1.69.5
        public abstract string getUserConfigValue(int? userId, int configNumber);

        /// <summary>
        /// This lookup and the ones down to getPromotionPunchCoupons share one parameter shape: a
        /// nullable user id, an optional date and an optional promotion coupon uid.
        /// </summary>
        public abstract IList<PromotionGift> getPromotionGifts(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionProductDiscountGroup> getPromotionProductDiscounts(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionProductRedemption> getPromotionProductRedemptions(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionSecondProductHalfPriceGroup> getPromotionSecondProductHalfPriceGroups(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionComboGroup> getPromotionComboGroups(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionProductRedemptionGroup> getPromotionProductRedemptionGroups(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionCashBack> getPromotionCashBacks(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionGradientDiscount> getPromotionGradientDiscounts(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionCoupon> getPromotionCoupons(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<PromotionCoupon> getPromotionPunchCoupons(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract IList<CashCouponRule> getCashCouponRules(int? userId, DateTime? date, long? uid);

        public abstract IList<ShoppingCardRule> getShoppingCardRules(int? userId, DateTime? date, long? uid);

        /// <summary>
        /// uid defaults to null so callers can omit it. C# binds that default from the declared
        /// type at each call site, so a different default in an override is not used when the call
        /// goes through this type.
        /// </summary>
        public abstract List<PromotionRule> getPromotionRules(int? userId, DateTime? date, long? uid = null);

        /// <summary>
        /// Takes the date first and as a non-nullable DateTime, the reverse of the user-id-first
        /// order used by the lookups above, so positional arguments must follow this order.
        /// </summary>
        public abstract IList<SceneMarketingRule> getSceneMarketingRules(DateTime date, int? userId);

        public abstract IList<PassProduct> getPassProducts(long customerUid, int? userId);

        /// <summary>
        /// 获取顾客积分规则（不返回取消的规则）
        /// </summary>
        public abstract CustomerPointRule getCustomerPointRule(int? userId);

        /// <summary>
        /// 获取顾客积分兑换规则（不返回取消的规则）
        /// </summary>
        public abstract IList<CustomerPointExchangeRule> getCustomerPointExchangeRules(int userId, int giftType);

        /// <summary>
        /// 获取顾客可用的积分兑换规则（不返回超出最大兑换数量的积分兑换规则）
        /// </summary>
        public virtual IList<CustomerPointExchangeRule> getCustomerPointExchangeAvailableRules(int userId, int giftType,
            IList<long> giftUids)
        {
            // The full rule list comes from the abstract lookup and is enumerated directly, so an
            // implementation must not return null.
            IList<CustomerPointExchangeRule> allCustomerPointExchangeRules = getCustomerPointExchangeRules(userId, giftType);
            // Results go into a new list, so the list the lookup returned is never modified.
            IList<CustomerPointExchangeRule> customerPointExchangeRules = new List<CustomerPointExchangeRule>();
            foreach (CustomerPointExchangeRule customerPointExchangeRule in allCustomerPointExchangeRules)
            {
                // The quantity check runs before the gift check. With MaxQuantity 5 and
                // ExchangedQuantity 5 the difference is 0, so the rule is dropped even if its gift
                // is requested.
                if ((customerPointExchangeRule.MaxQuantity - customerPointExchangeRule.ExchangedQuantity) <= 0) // 已兑换数量已达最大
                {
                    continue;
                }

                // giftUids must be non-null once any rule passes the quantity check. Contains on
                // an IList is a linear scan, so cost grows with the number of rules times the
                // number of gift uids.
                if (giftUids.Contains(customerPointExchangeRule.GiftUid)) // 筛选出可被兑换的礼品
                {
                    customerPointExchangeRules.Add(customerPointExchangeRule);
                }
            }
            // Keeps the lookup's order. An empty source or no matches yields an empty list rather
            // than null.
            return customerPointExchangeRules;
        }

        public abstract CustomerManagement getCustomerManagement(int? userId);

        public abstract CustomerCategoryPointRule getCustomerCategoryPointRule(int? userId, long customerCategoryUid);

        public abstract IList<CustomerCategoryFestivalPointRule> getCustomerCategoryFestivalPointRules(int? userId);

        /// <summary>
        /// 返回支付方式积分规则
        /// </summary>
        public abstract Dictionary<string, decimal> getPaymethodPointRules(int? userId);

        /// <summary>
        /// Source list for the filtering overload below, which reads ProductUid from every entry.
        /// </summary>
        public abstract IList<CustomerPointExchangeProduct> getCustomerPointExchangeProducts(long customerPointRuleUid, int? userId);

        /// <summary>
        /// 根据商品uids过滤出来可以兑换的商品列表
        /// </summary>
        public virtual IList<CustomerPointExchangeProduct> getCustomerPointExchangeProducts(long customerPointRuleUid, IList<long> productUids, int? userId)
        {
            // Fetches all exchange products for the point rule, then keeps those whose ProductUid
            // is in productUids, in fetched order.
            IList<CustomerPointExchangeProduct> customerPointExchangeProducts = getCustomerPointExchangeProducts(customerPointRuleUid, userId);
            IList<CustomerPointExchangeProduct> validCustomerPointExchangeProducts = new List<CustomerPointExchangeProduct>();
            foreach (CustomerPointExchangeProduct itemProductForPointChange in customerPointExchangeProducts)
            {
                // productUids must not be null. Duplicates in it change nothing, while duplicate
                // products in the fetched list are each kept.
                if (productUids.Contains(itemProductForPointChange.ProductUid))
                {
                    validCustomerPointExchangeProducts.Add(itemProductForPointChange);
                }
            }
            return validCustomerPointExchangeProducts;
        }

        public abstract IList<long?> getPromotionProductUids(int? userId, long promotionCouponUid);



        public abstract IList<CategoryPointRule> getCategoryPointRules(int? userId);

        public abstract IList<CustomerPointExchangeAmount> getCustomerPointExchangeAmount(int? userId);

        /// <summary>
        /// Skips zero and negative uids, which stand for a missing rule because the callers
        /// coalesce null to 0. It does not deduplicate, so two promotions naming the same rule add
        /// its uid twice.
        /// </summary>
        private void addProductSelectUidIfNeed(List<long> selectRuleUids, long selectRuleUid)
        {
            if (selectRuleUid > 0)
            {
                selectRuleUids.Add(selectRuleUid);
            }
        }

        /// <summary>
        /// 初始化商品选择规则
        /// </summary>
        public void initPromotionProductSelectionRules(DiscountContext context, List<PromotionRuleConfiguration> promotions)
        {
            // First pass: collect the uids of every selection rule the promotions refer to, so
            // they can be fetched in a single batch call.
            List<long> selectRuleUids = new List<long>();
            // Each promotion enters only the first type branch it matches, and promotions of any
            // other type are skipped in both passes. A new promotion type needs a branch here and
            // in the second loop.
            foreach (PromotionRuleConfiguration promotion in promotions)
            {
                if (promotion is PromotionCashBack)
                {
                    PromotionCashBack pc = (PromotionCashBack)promotion;
                    addProductSelectUidIfNeed(selectRuleUids, pc.PromotionProductSelectionRuleUid ?? 0);
                }
                else if (promotion is PromotionGift)
                {
                    PromotionGift pg = (PromotionGift)promotion;
                    // A gift promotion contributes two uids, RequireSelectionRuleUid and
                    // GiftSelectionRuleUid, and each is checked separately.
                    addProductSelectUidIfNeed(selectRuleUids, pg.RequireSelectionRuleUid ?? 0);
                    addProductSelectUidIfNeed(selectRuleUids, pg.GiftSelectionRuleUid ?? 0);
                }
                else if (promotion is PromotionGradientDiscount)
                {
                    PromotionGradientDiscount pgd = (PromotionGradientDiscount)promotion;
                    // This uid is read without null coalescing, unlike the other branches; a value
                    // of 0 or less is still skipped.
                    addProductSelectUidIfNeed(selectRuleUids, pgd.PromotionProductSelectionRuleUid);
                }
                else if (promotion is PromotionProductDiscountGroup)
                {
                    PromotionProductDiscountGroup ppd = (PromotionProductDiscountGroup)promotion;
                    // A discount group contributes one uid per contained discount. The collection
                    // is enumerated, so it must be non-null.
                    foreach (PromotionProductDiscount item in ppd.PromotionProductDiscounts)
                    {
                        addProductSelectUidIfNeed(selectRuleUids, item.PromotionProductSelectionRuleUid ?? 0);
                    }
                }
                else if (promotion is PromotionProductRedemptionGroup)
                {
                    PromotionProductRedemptionGroup ppo = (PromotionProductRedemptionGroup)promotion;
                    addProductSelectUidIfNeed(selectRuleUids, ppo.PromotionProductSelectionRuleUid ?? 0);
                }
                else if (promotion is PromotionSecondProductHalfPriceGroup)
                {
                    PromotionSecondProductHalfPriceGroup ps = (PromotionSecondProductHalfPriceGroup)promotion;
                    addProductSelectUidIfNeed(selectRuleUids, ps.PromotionProductSelectionRuleUid ?? 0);
                }
            }
            // With no positive uids the method returns before any data access and leaves every
            // promotion unchanged.
            if (selectRuleUids.Count <= 0)
            {
                return;
            }

            // Goes through the static global provider, not this instance, so
            // DataProviderManager.DataProvider must be set or this line throws
            // NullReferenceException. Duplicate uids are passed along as collected.
            List<PromotionProductSelectionRule> selectionRules = DataProviderManager.DataProvider.getPromotionProductSelectionRules(selectRuleUids, context.UserId);
            // Indexes the fetched rules by Uid. Assigning through the indexer means a repeated Uid
            // keeps the last rule instead of throwing, as Add would.
            Dictionary<long, PromotionProductSelectionRule> selectionRuleDict = new Dictionary<long, PromotionProductSelectionRule>();
            foreach (PromotionProductSelectionRule rule in selectionRules)
            {
                selectionRuleDict[rule.Uid] = rule;
            }
            // Second pass: mirrors the first pass branch for branch and attaches each fetched rule
            // to the property paired with its uid.
            foreach (PromotionRuleConfiguration promotion in promotions)
            {
                PromotionProductSelectionRule ppsr;
                if (promotion is PromotionCashBack)
                {
                    PromotionCashBack pc = (PromotionCashBack)promotion;
                    long uid = pc.PromotionProductSelectionRuleUid ?? 0;
                    // Both checks are needed. uid > 0 skips unset references, and TryGetValue
                    // skips uids the provider did not return. In that case the existing rule
                    // property is left as it was, not cleared.
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        pc.PromotionProductSelectionRule = ppsr;
                    }
                }
                else if (promotion is PromotionGift)
                {
                    PromotionGift pg = (PromotionGift)promotion;
                    long uid = pg.RequireSelectionRuleUid ?? 0;
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        pg.RequireSelectionRule = ppsr;
                    }
                    // ppsr is reused for the second lookup. Each assignment follows its own
                    // successful TryGetValue, so a stale value is never written.
                    uid = pg.GiftSelectionRuleUid ?? 0;
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        pg.GiftSelectionRule = ppsr;
                    }
                }
                else if (promotion is PromotionGradientDiscount)
                {
                    PromotionGradientDiscount pgd = (PromotionGradientDiscount)promotion;
                    long uid = pgd.PromotionProductSelectionRuleUid;
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        pgd.PromotionProductSelectionRule = ppsr;
                    }
                }
                else if (promotion is PromotionProductDiscountGroup)
                {
                    PromotionProductDiscountGroup ppd = (PromotionProductDiscountGroup)promotion;
                    foreach (PromotionProductDiscount item in ppd.PromotionProductDiscounts)
                    {
                        long uid = item.PromotionProductSelectionRuleUid ?? 0;
                        if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                        {
                            item.PromotionProductSelectionRule = ppsr;
                        }
                    }
                }
                else if (promotion is PromotionProductRedemptionGroup)
                {
                    PromotionProductRedemptionGroup ppo = (PromotionProductRedemptionGroup)promotion;
                    long uid = ppo.PromotionProductSelectionRuleUid ?? 0;
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        ppo.PromotionProductSelectionRule = ppsr;
                    }
                }
                else if (promotion is PromotionSecondProductHalfPriceGroup)
                {
                    PromotionSecondProductHalfPriceGroup ps = (PromotionSecondProductHalfPriceGroup)promotion;
                    long uid = ps.PromotionProductSelectionRuleUid ?? 0;
                    if (uid > 0 && selectionRuleDict.TryGetValue(uid, out ppsr))
                    {
                        ps.PromotionProductSelectionRule = ppsr;
                    }
                }
            }
        }
        /// <summary>
        /// 根据uid获取商品选择规则
        /// </summary>
        public abstract PromotionProductSelectionRule getPromotionProductSelectionRule(long? promotionProductSelectionRuleUid,
            int? userId);

        /// <summary>
        /// 根据uids批量获取商品选择规则
        /// </summary>
        public abstract List<PromotionProductSelectionRule> getPromotionProductSelectionRules(List<long> selectRuleUids, int? userId);

        public abstract Dictionary<long, List<long>> getPromotionRuleCustomerCategoryDict(int? userId);

        public abstract Dictionary<long, List<long>> getPromotionRuleEnterpriseCategoryDict(int? userId);

        public abstract IList<CustomerPointExchangeProductAndMoney> getCustomerPointExchangeProductAndMoney(int? userId);

        public abstract List<PromotionSortRule> getPromotionSortRules(int? userId);

        public abstract IList<SettlementRule> getSettlementRules(int? userId);

        public abstract List<PromotionSuperRule> getPromotionSuperRules(int? userId, DateTime? date, long? promotionCouponUid);

        public abstract List<PromotionShareRule> getPromotionShareRules(int? userId, DateTime? date);

        public abstract List<ProductAttrPackPartRule> getProductAttrPackPartRules(int? userId, List<long> packageUids);

        public abstract ProductSelectRule getProductSelectRule(int? userId, long uid);

        public abstract ProductBatchPrice getProductBatchPrice(int? userId, DateTime? date, long productUid, String batchNo);

        public abstract String serializeToJson(object @object);

        public abstract void logData(int? userId, long customerUid, object data);

        public abstract String propertyBagMatchKey(IDictionary<String, object> bag);
    }
}
