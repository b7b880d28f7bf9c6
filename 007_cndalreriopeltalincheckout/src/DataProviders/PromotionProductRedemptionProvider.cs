/*
 * Loads product-redemption promotions, one PromotionProductRedemption per joined row, using the
 * same optional date and coupon filters and the same ordering by required total (descending) and
 * rule uid. The redeemable products come back as one raw text column and are not split up here.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;

namespace DataProviders
{
	internal class PromotionProductRedemptionProvider : PromotionCommonProvider
	{
		/// <summary>
		/// The clauses are added only for non-null arguments, and the caller receives the list in
		/// SQL order: highest required total first.
		/// </summary>
		internal static IList<PromotionProductRedemption> QueryPromotionProductRedemption(int? userId, DateTime? now, long? promotionCouponUid)
		{
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			string sql = "select ppr.requireTotalAmount, ppr.redemptionProductsAndCount, ppr.redemptionPrice, ppr.promotionRuleUid ";
			sql += PromotionCommonProvider.getPromotionQueryField();
			sql += "from promotionrule pr inner join promotionproductredemption ppr on ppr.promotionRuleUid = pr.uid ";
			sql += "where pr.type in ('PromotionProductRedemption') and pr.enable = 1 ";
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
			sql += "order by ppr.requireTotalAmount desc,pr.uid asc ";
			return PromotionProductRedemptionProvider.LoadPromotionProductRedemption(sql, parameters);
		}

		private static IList<PromotionProductRedemption> LoadPromotionProductRedemption(string sqlSafe, List<SQLiteParameter> param)
		{
			IList<PromotionProductRedemption> list = new List<PromotionProductRedemption>();
			try
			{
				using (DBThreadDataReader reader = DBHelper.GetReader(sqlSafe, param.ToArray()))
				{
					while (reader.Read())
					{
						PromotionProductRedemption promotionProductRedemption = new PromotionProductRedemption();
						if (DBNull.Value != reader["redemptionPrice"])
						{
							promotionProductRedemption.RedemptionPrice = Convert.ToDecimal(reader["redemptionPrice"]);
						}
						if (DBNull.Value != reader["redemptionProductsAndCount"])
						{
							// The column's text is copied into the object unchanged, and any
							// parsing of it happens elsewhere.
							promotionProductRedemption.RedemptionProductsAndCount = reader["redemptionProductsAndCount"].ToString();
						}
						if (DBNull.Value != reader["requireTotalAmount"])
						{
							promotionProductRedemption.RequireTotalAmount = Convert.ToDecimal(reader["requireTotalAmount"]);
						}
						PromotionProductRedemptionProvider.buildPromotion(promotionProductRedemption, reader);
						list.Add(promotionProductRedemption);
					}
				}
				// The list is returned from inside the try block, so a read error is logged and
				// rethrown without any list being returned.
				return list;
			}
			catch (Exception ex)
			{
				LoggerFactory.GetLogger().ErrorAsync(ex.Message);
				throw ex;
			}
		}
	}
}
