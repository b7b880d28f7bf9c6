/*
 * Defines the lookup contract the checkout logic draws its data from: user config values,
 * promotion, coupon, card, sort, share and settlement rules, customer point and category rules,
 * product selection and batch-price rules, plus JSON serialization, logging and property-bag match
 * keys. Most lookups take a nullable user id. Promotion queries also take an optional date and a
 * coupon or rule uid. The contract fixes no behaviour for null arguments, so each implementation
 * decides it.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.data
{
    public interface DataProvider
    {
        /// <summary>
        /// Config entries are addressed by an integer number and come back as raw strings; any
        /// typing is left to the caller.
        /// </summary>
        string getUserConfigValue(int? userId, int configNumber);

        IList<PromotionGift> getPromotionGifts(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionProductDiscountGroup> getPromotionProductDiscounts(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionProductRedemption> getPromotionProductRedemptions(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionSecondProductHalfPriceGroup> getPromotionSecondProductHalfPriceGroups(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionComboGroup> getPromotionComboGroups(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionProductRedemptionGroup> getPromotionProductRedemptionGroups(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionCashBack> getPromotionCashBacks(int? userId, DateTime? date, long? promotionCouponUid);

        IList<PromotionGradientDiscount> getPromotionGradientDiscounts(int? userId, DateTime? date, long? promotionCouponUid);

        /// <summary>
        /// Coupons and punch coupons share one signature and element type, so only the method
        /// chosen tells them apart.
        /// </summary>
        IList<PromotionCoupon> getPromotionCoupons(int? userId, DateTime? date, long? uid);

        IList<PromotionCoupon> getPromotionPunchCoupons(int? userId, DateTime? date, long? uid);

        IList<CashCouponRule> getCashCouponRules(int? userId, DateTime? date, long? uid);

        IList<ShoppingCardRule> getShoppingCardRules(int? userId, DateTime? date, long? uid);

        List<PromotionRule> getPromotionRules(int? userId, DateTime? date, long? uid);

        /// <summary>
        /// Unlike the other rule queries, this one takes a non-nullable date and places it before
        /// the user id.
        /// </summary>
        IList<SceneMarketingRule> getSceneMarketingRules(DateTime date, int? userId);

        IList<PassProduct> getPassProducts(long customerUid, int? userId);

        CustomerPointRule getCustomerPointRule(int? userId);

        /// <summary>
        /// These two take a non-nullable user id plus an integer gift type; the second also narrows
        /// the results by a list of gift uids.
        /// </summary>
        IList<CustomerPointExchangeRule> getCustomerPointExchangeRules(int userId, int giftType);

        IList<CustomerPointExchangeRule> getCustomerPointExchangeAvailableRules(int userId, int giftType, IList<long> giftUids);

        CustomerManagement getCustomerManagement(int? userId);

        CustomerCategoryPointRule getCustomerCategoryPointRule(int? userId, long customerCategoryUid);

        IList<CustomerCategoryFestivalPointRule> getCustomerCategoryFestivalPointRules(int? userId);

        Dictionary<string, decimal> getPaymethodPointRules(int? userId);

        IList<CustomerPointExchangeProduct> getCustomerPointExchangeProducts(long customerPointRuleUid, int? userId);

        /// <summary>
        /// Overload of the lookup above that also restricts results to the given product uids.
        /// </summary>
        IList<CustomerPointExchangeProduct> getCustomerPointExchangeProducts(long customerPointRuleUid, IList<long> productUids, int? userId);

        /// <summary>
        /// Elements are nullable longs, so consumers must handle null uids inside the list.
        /// </summary>
        IList<long?> getPromotionProductUids(int? userId, long promotionCouponUid);

        IList<CategoryPointRule> getCategoryPointRules(int? userId);

        IList<CustomerPointExchangeAmount> getCustomerPointExchangeAmount(int? userId);

        PromotionProductSelectionRule getPromotionProductSelectionRule(long? promotionProductSelectionRuleUid, int? userId);

        List<PromotionProductSelectionRule> getPromotionProductSelectionRules(List<long> selectRuleUids, int? userId);

        /// <summary>
        /// The only member that takes a DiscountContext and returns nothing, so its effect is
        /// whatever it sets on the context or keeps in the provider.
        /// </summary>
        void initPromotionProductSelectionRules(DiscountContext context, List<PromotionRuleConfiguration> promotions);

        List<ProductAttrPackPartRule> getProductAttrPackPartRules(int? userId, List<long> packageUids);

        ProductSelectRule getProductSelectRule(int? userId, long uid);

        ProductBatchPrice getProductBatchPrice(int? userId, DateTime? date, long productUid, string batchNo);

        string serializeToJson(object @object);

        void logData(int? userId, long customerUid, object data);

        /// <summary>
        /// Reduces a string-keyed property bag to a single string key.
        /// </summary>
        string propertyBagMatchKey(IDictionary<string, object> bag);

        Dictionary<long, List<long>> getPromotionRuleCustomerCategoryDict(int? userId);

        Dictionary<long, List<long>> getPromotionRuleEnterpriseCategoryDict(int? userId);

        IList<CustomerPointExchangeProductAndMoney> getCustomerPointExchangeProductAndMoney(int? userId);

        List<PromotionSortRule> getPromotionSortRules(int? userId);

        IList<SettlementRule> getSettlementRules(int? userId);

        List<PromotionSuperRule> getPromotionSuperRules(int? userId, DateTime? date, long? promotionCouponUid);

        List<PromotionShareRule> getPromotionShareRules(int? userId, DateTime? date);
    }
}
