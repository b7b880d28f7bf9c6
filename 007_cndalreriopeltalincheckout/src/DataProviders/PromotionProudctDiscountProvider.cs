/*
 * Loads product-discount promotions, covering both 'PromotionProductDiscount' and
 * 'PrivilegeCardDiscount' rule types, and groups the joined rows by promotion rule. The first row
 * seen for a rule creates a PromotionProductDiscountGroup that holds the group-level settings and
 * the shared promotion fields. Every row, including that first one, adds one
 * PromotionProductDiscount to its group. The result lists groups in the order their first rows
 * arrive.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;

namespace DataProviders
{
	internal class PromotionProudctDiscountProvider : PromotionCommonProvider
	{
		internal static IList<PromotionProductDiscountGroup> QueryPromotionProudctDiscount(int? userId, DateTime? now, long? promotionCouponUid)
		{
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			string sql = "select ppd.productUid, ppd.discount, ppd.discountPrice, ppd.discountType, ppd.promotionRuleUid, ppd.promotionProductSelectionRuleUid, ppd.requireAmount,ppd.requireAmountCalcType,ppd.requireAmountSelectionRuleUid,ppd.categoryUid ";
			sql += PromotionCommonProvider.getPromotionQueryField();
			sql += "from promotionrule pr inner join promotionproductdiscount ppd on ppd.promotionRuleUid = pr.uid ";
			// Unlike the redemption providers, this filter accepts two rule types, so
			// privilege-card discounts come back in the same list.
			sql += "where pr.type in ('PromotionProductDiscount', 'PrivilegeCardDiscount') and pr.`enable` = 1 ";
			if (now != null)
			{
				sql += "and date(pr.startDatetime) <= @NowDate and pr.endDatetime >= @NowDate ";
				parameters.Add(new SQLiteParameter("@NowDate", now.Value.ToString("yyyy-MM-dd HH:mm:ss.f")));
			}
			if (promotionCouponUid != null)
			{
				sql += "and pr.promotionCouponUid = @PromotionCouponUid ";
				parameters.Add(new SQLiteParameter("@PromotionCouponUid", promotionCouponUid));
			}
			// Rows are sorted by discount, highest first, so each group appears in the result at
			// the position of its highest discount row, and ties fall back to ascending rule uid.
			sql += "order by ppd.discount desc,pr.uid asc ";
			return PromotionProudctDiscountProvider.LoadPromotionProudctDiscounts(sql, parameters);
		}

		private static IList<PromotionProductDiscountGroup> LoadPromotionProudctDiscounts(string sqlSafe, List<SQLiteParameter> param)
		{
			IDictionary<long, PromotionProductDiscountGroup> groupsByRuleUid = new Dictionary<long, PromotionProductDiscountGroup>();
			IList<PromotionProductDiscountGroup> result = new List<PromotionProductDiscountGroup>();
			try
			{
				using (DBThreadDataReader reader = DBHelper.GetReader(sqlSafe, param.ToArray()))
				{
					while (reader.Read())
					{
						// promotionRuleUid is read without a NULL check. The inner join on pr.uid
						// means it matches an existing rule, and it is the key that merges rows
						// into one group.
						long ruleUid = Convert.ToInt64(reader["promotionRuleUid"]);
						PromotionProductDiscountGroup promotionProductDiscountGroup = null;
						if (!groupsByRuleUid.TryGetValue(ruleUid, out promotionProductDiscountGroup))
						{
							promotionProductDiscountGroup = new PromotionProductDiscountGroup();
							promotionProductDiscountGroup.PromotionRule.Uid = ruleUid;
							// These two columns are not in the explicit select list, so they must
							// come from the fields added by getPromotionQueryField. They and the
							// require-amount settings are read only from a rule's first row.
							if (DBNull.Value != reader["maxDiscountableQuantity"])
							{
								promotionProductDiscountGroup.MaxDiscountableQuantity = new decimal?(Convert.ToDecimal(reader["maxDiscountableQuantity"]));
							}
							if (DBNull.Value != reader["discountHighPriceProductFirst"])
							{
								promotionProductDiscountGroup.DiscountHighPriceProductFirst = new int?(Convert.ToInt32(reader["discountHighPriceProductFirst"]));
							}
							if (DBNull.Value != reader["requireAmount"])
							{
								promotionProductDiscountGroup.RequireAmount = Convert.ToDecimal(reader["requireAmount"]);
							}
							if (DBNull.Value != reader["requireAmountCalcType"])
							{
								promotionProductDiscountGroup.RequireAmountCalcType = Convert.ToInt32(reader["requireAmountCalcType"]);
							}
							if (DBNull.Value != reader["requireAmountSelectionRuleUid"])
							{
								promotionProductDiscountGroup.RequireAmountSelectionRuleUid = Convert.ToInt64(reader["requireAmountSelectionRuleUid"]);
							}
							PromotionProudctDiscountProvider.buildPromotion(promotionProductDiscountGroup, reader);
							result.Add(promotionProductDiscountGroup);
							groupsByRuleUid[ruleUid] = promotionProductDiscountGroup;
						}
						// Each row becomes one discount entry. Its optional columns stay unset
						// when NULL, so a row may carry a product, a category, a selection rule or
						// any combination of them.
						PromotionProductDiscount promotionProductDiscount = new PromotionProductDiscount();
						if (DBNull.Value != reader["productUid"])
						{
							promotionProductDiscount.ProductUid = Convert.ToInt64(reader["productUid"]);
						}
						if (DBNull.Value != reader["discount"])
						{
							promotionProductDiscount.Discount = Convert.ToDecimal(reader["discount"]);
						}
						if (DBNull.Value != reader["discountPrice"])
						{
							promotionProductDiscount.DiscountPrice = new decimal?(Convert.ToDecimal(reader["discountPrice"]));
						}
						if (DBNull.Value != reader["discountType"])
						{
							promotionProductDiscount.DiscountType = new int?(Convert.ToInt32(reader["discountType"]));
						}
						if (DBNull.Value != reader["promotionProductSelectionRuleUid"])
						{
							promotionProductDiscount.PromotionProductSelectionRuleUid = new long?(Convert.ToInt64(reader["promotionProductSelectionRuleUid"]));
						}
						if (DBNull.Value != reader["categoryUid"])
						{
							promotionProductDiscount.CategoryUid = Convert.ToInt64(reader["categoryUid"]);
						}
						// The entry goes through the group's addPromotionProductDiscount method
						// rather than straight into a list.
						promotionProductDiscountGroup.addPromotionProductDiscount(promotionProductDiscount);
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				LoggerFactory.GetLogger().ErrorAsync(ex.Message);
				throw ex;
			}
		}
	}
}
