/*
 * Shares the promotion rule columns between promotion queries. One method supplies the select
 * fragment for the pr table, and the other copies those columns from a reader row into a
 * PromotionRuleConfiguration. Columns holding DBNull are skipped, so the target keeps whatever
 * value it already had for them.
 */
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using System;
using System.Linq;

namespace DataProviders
{
    internal class PromotionCommonProvider
    {
        internal static string getPromotionQueryField()
        {
            // The fragment starts with a comma and uses the pr alias, so it has to follow at least
            // one selected column in a query that aliases the promotion rule table as pr.
            return ",pr.discountHighPriceProductFirst,pr.maxDiscountableQuantity,pr.cronExpression,pr.cronTimeRanges,pr.excludeDateTime, pr.promotionCouponUid, pr.forCustomer,pr.startdatetime,pr.enddatetime,pr.shoppingCardRuleUid,pr.enjoyCustomerDiscount,pr.useType,pr.name,pr.paymethods,pr.modes,pr.type,pr.userId,pr.customerLimitTimes,pr.newCustomerLimitable,pr.usageLimitType,pr.usageLimitTimes,pr.ruleScope ";
        }

        internal static void buildPromotion(PromotionRuleConfiguration promotion, DBThreadDataReader reader)
        {
            // The reader must expose every column read here, including promotionRuleUid, which the
            // fragment itself does not select. PromotionRule, PromotionCoupon and ShoppingCardRule
            // on the target must already be created.
            if (System.DBNull.Value != reader["useType"])
                promotion.PromotionRule.UseType = Convert.ToInt32(reader["useType"]);
            if (System.DBNull.Value != reader["promotionRuleUid"])
                promotion.PromotionRule.Uid = Convert.ToInt64(reader["promotionRuleUid"]);
            if (System.DBNull.Value != reader["forCustomer"])
                promotion.PromotionRule.ForCustomer = Convert.ToInt32(reader["forCustomer"]);
            if (System.DBNull.Value != reader["CronExpression"])
                promotion.PromotionRule.CronExpression = Convert.ToString(reader["CronExpression"]);
            if (System.DBNull.Value != reader["cronTimeRanges"])
                promotion.PromotionRule.CronTimeRanges = Convert.ToString(reader["cronTimeRanges"]);
            // If the column comes back as text, Convert.ToDateTime parses it using the current
            // culture.
            if (System.DBNull.Value != reader["StartDateTime"])
                promotion.PromotionRule.StartDateTime = Convert.ToDateTime(reader["StartDateTime"]);
            if (System.DBNull.Value != reader["EndDateTime"])
                promotion.PromotionRule.EndDateTime = Convert.ToDateTime(reader["EndDateTime"]);
            if (System.DBNull.Value != reader["ExcludeDateTime"])
                promotion.PromotionRule.ExcludeDateTime = Convert.ToString(reader["ExcludeDateTime"]);

            // Only the value 1 means true; 0, 2 or any other number gives false.
            if (System.DBNull.Value != reader["enjoyCustomerDiscount"])
                promotion.PromotionRule.EnjoyCustomerDiscount = Convert.ToInt32(reader["enjoyCustomerDiscount"]) == 1;
            if (System.DBNull.Value != reader["name"])
                promotion.PromotionRule.Name = Convert.ToString(reader["name"]);
            if (System.DBNull.Value != reader["paymethods"])
                promotion.PromotionRule.Paymethods = Convert.ToString(reader["paymethods"]);
            // A comma list becomes a list of strings, so "a,b" gives two entries; an empty string
            // gives one empty entry rather than an empty list.
            if (System.DBNull.Value != reader["modes"])
                promotion.PromotionRule.Modes = Convert.ToString(reader["modes"]).Split(',').ToList();
            if (System.DBNull.Value != reader["type"])
                promotion.PromotionRule.Type = Convert.ToString(reader["type"]);
            if (System.DBNull.Value != reader["userId"])
                promotion.PromotionRule.UserId = Convert.ToInt64(reader["userId"]);
            if (System.DBNull.Value != reader["customerLimitTimes"])
                promotion.PromotionRule.CustomerLimitTimes = Convert.ToInt32(reader["customerLimitTimes"]);
            if (System.DBNull.Value != reader["newCustomerLimitable"])
                promotion.PromotionRule.NewCustomerLimitable = Convert.ToInt32(reader["newCustomerLimitable"]);
            if (System.DBNull.Value != reader["usageLimitType"])
                promotion.PromotionRule.UsageLimitType = Convert.ToInt32(reader["usageLimitType"]);
            if (System.DBNull.Value != reader["usageLimitTimes"])
                promotion.PromotionRule.UsageLimitTimes = Convert.ToInt32(reader["usageLimitTimes"]);

            if (System.DBNull.Value != reader["ruleScope"])
                promotion.PromotionRule.RuleScope = Convert.ToInt32(reader["ruleScope"]);

            // The coupon and shopping card uids go to their own sub-objects rather than to
            // PromotionRule.
            if (System.DBNull.Value != reader["promotionCouponUid"])
                promotion.PromotionCoupon.Uid = Convert.ToInt64(reader["promotionCouponUid"]);
            if (System.DBNull.Value != reader["ShoppingCardRuleUid"])
                promotion.ShoppingCardRule.Uid = Convert.ToInt64(reader["ShoppingCardRuleUid"]);
            
        }
    }
}
