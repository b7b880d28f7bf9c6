/*
 * Reads product-redemption promotions from SQLite in two passes and attaches each group's option
 * packages. QueryPromotionProductRedemptionGroups builds a filtered query over enabled
 * 'PromotionProductRedemption' rules, and LoadPromotionProductRedemptionGroups turns each returned
 * row into one PromotionProductRedemptionGroup. initPromotionProductRedemption then queries the
 * detail rows of all loaded groups at once. LoadPromotionProductRedemptionDetails folds those rows
 * into option packages keyed by group uid, and each group whose uid appears among them receives
 * its package list. The detail pass reads the groups' uids, so it only works after the group list
 * is loaded.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;

namespace DataProviders
{
	internal class PromotionProductRedemptionNewProvider : PromotionCommonProvider
	{
		/// <summary>
		/// Each optional filter adds a SQL clause and a matching parameter only when a value is
		/// given, so passing null for both returns every enabled redemption rule regardless of date
		/// or coupon.
		/// </summary>
		internal static IList<PromotionProductRedemptionGroup> QueryPromotionProductRedemptionGroups(int? userId, DateTime? now, long? promotionCouponUid)
		{
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			string sql = "select ppr.requireType,ppr.requireTotalAmount, ppr.redemptionPrice, ppr.promotionRuleUid, ppr.uid, ppr.promotionProductSelectionRuleUid, ppr.limitTimes, ppr.isWholeMulti, ppr.limitSameProduct ";
			sql += PromotionCommonProvider.getPromotionQueryField();
			sql += "from promotionrule pr inner join promotionproductredemptiongroup ppr on pr.uid = ppr.promotionRuleUid ";
			sql += "where pr.type in ('PromotionProductRedemption') and pr.`enable` = 1 ";
			// The start column is cut to its day by date() while the end column is compared whole,
			// both as text against a "yyyy-MM-dd HH:mm:ss.f" string. A rule that starts later
			// today therefore already matches, while one whose end time is earlier today no longer
			// does.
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
			// Groups come back with the highest required total first; rules with equal totals
			// follow in ascending rule uid.
			sql += "order by ppr.requireTotalAmount desc,pr.uid asc ";
			IList<PromotionProductRedemptionGroup> groups = PromotionProductRedemptionNewProvider.LoadPromotionProductRedemptionGroups(sql, parameters, userId);
			// This second step builds its IN list from the Uid of every loaded group, so it must
			// run after the groups are read.
			PromotionProductRedemptionNewProvider.initPromotionProductRedemption(userId, groups);
			return groups;
		}

		/// <summary>
		/// Builds one group per row. Nullable columns stay unset when the database value is NULL,
		/// and the two flags become true only when the stored value is exactly 1.
		/// </summary>
		private static IList<PromotionProductRedemptionGroup> LoadPromotionProductRedemptionGroups(string sqlSafe, List<SQLiteParameter> param, int? userId)
		{
			List<PromotionProductRedemptionGroup> list = new List<PromotionProductRedemptionGroup>();
			try
			{
				using (DBThreadDataReader reader = DBHelper.GetReader(sqlSafe, param.ToArray()))
				{
					while (reader.Read())
					{
						PromotionProductRedemptionGroup promotionProductRedemptionGroup = new PromotionProductRedemptionGroup();
						promotionProductRedemptionGroup.Uid = Convert.ToInt64(reader["uid"]);
						if (DBNull.Value != reader["requireType"])
						{
							promotionProductRedemptionGroup.RequireType = new int?(Convert.ToInt32(reader["requireType"]));
						}
						if (DBNull.Value != reader["requireTotalAmount"])
						{
							promotionProductRedemptionGroup.RequireTotalAmount = new decimal?(Convert.ToDecimal(reader["requireTotalAmount"]));
						}
						if (DBNull.Value != reader["redemptionPrice"])
						{
							promotionProductRedemptionGroup.RedemptionPrice = new decimal?(Convert.ToDecimal(reader["redemptionPrice"]));
						}
						if (DBNull.Value != reader["promotionProductSelectionRuleUid"])
						{
							promotionProductRedemptionGroup.PromotionProductSelectionRuleUid = new long?(Convert.ToInt64(reader["promotionProductSelectionRuleUid"]));
						}
						if (DBNull.Value != reader["limitTimes"])
						{
							promotionProductRedemptionGroup.LimitTimes = new int?(Convert.ToInt32(reader["limitTimes"]));
						}
						if (DBNull.Value != reader["isWholeMulti"])
						{
							promotionProductRedemptionGroup.IsWholeMulti = (Convert.ToInt32(reader["isWholeMulti"]) == 1);
						}
						if (DBNull.Value != reader["limitSameProduct"])
						{
							promotionProductRedemptionGroup.LimitSameProduct = (Convert.ToInt32(reader["limitSameProduct"]) == 1);
						}
						PromotionProductRedemptionNewProvider.buildPromotion(promotionProductRedemptionGroup, reader);
						list.Add(promotionProductRedemptionGroup);
					}
				}
			}
			catch (Exception ex)
			{
				LoggerFactory.GetLogger().ErrorAsync("查询满额返现时出错" + ex.Message);
				// The error is logged and then passed on to the caller, so a failed read never
				// returns a partial list.
				throw ex;
			}
			return list;
		}

		private static void initPromotionProductRedemption(int? userId, IList<PromotionProductRedemptionGroup> groups)
		{
			// With no groups the IN list would be empty and the query invalid, so the method
			// returns and leaves every group untouched.
			if (groups.Count <= 0)
			{
				return;
			}
			string sql = "select pn.promotionProductRedemptionGroupUid, pn.uid,pn.productUid, pop.optionQuantity as packageOptionQuantity, pop.uid as packageUid ";
			sql += "from promotionproductredemptionnew pn left join promotionoptionpackage pop on pn.promotionOptionPackageUid = pop.uid ";
			sql += "where pn.promotionProductRedemptionGroupUid in (";
			foreach (PromotionProductRedemptionGroup promotionProductRedemptionGroup in groups)
			{
				sql = sql + promotionProductRedemptionGroup.Uid + ",";
			}
			// Drops the comma after the last uid; for groups 5 and 9 the clause becomes "in
			// (5,9)".
			sql = sql.Substring(0, sql.Length - 1);
			sql += ")";
			Dictionary<long, List<PromotionOptionPackage>> packagesByGroupUid = PromotionProductRedemptionNewProvider.LoadPromotionProductRedemptionDetails(sql, new List<SQLiteParameter>(), userId);
			// When no detail rows exist, the groups keep their existing PromotionOptionPackages
			// values.
			if (packagesByGroupUid.Count <= 0)
			{
				return;
			}
			foreach (PromotionProductRedemptionGroup promotionProductRedemptionGroup in groups)
			{
				List<PromotionOptionPackage> promotionOptionPackages;
				if (packagesByGroupUid.TryGetValue(promotionProductRedemptionGroup.Uid, out promotionOptionPackages))
				{
					promotionProductRedemptionGroup.PromotionOptionPackages = promotionOptionPackages;
				}
			}
		}

		/// <summary>
		/// Folds detail rows into packages. Rows that share a package uid go into one shared
		/// PromotionOptionPackage object. Each package is listed once, under the group of the row
		/// that first created it, and every row contributes one PromotionProductRedemptionNew to
		/// its package.
		/// </summary>
		private static Dictionary<long, List<PromotionOptionPackage>> LoadPromotionProductRedemptionDetails(string sqlSafe, List<SQLiteParameter> param, int? userId)
		{
			Dictionary<long, List<PromotionOptionPackage>> packagesByGroupUid = new Dictionary<long, List<PromotionOptionPackage>>();
			Dictionary<long, PromotionOptionPackage> packagesByUid = new Dictionary<long, PromotionOptionPackage>();
			try
			{
				using (DBThreadDataReader reader = DBHelper.GetReader(sqlSafe, param.ToArray()))
				{
					while (reader.Read())
					{
						long packageUid = 0L;
						if (DBNull.Value != reader["packageUid"])
						{
							packageUid = Convert.ToInt64(reader["packageUid"]);
						}
						PromotionOptionPackage package;
						// A NULL packageUid from the left join stays 0, so the else branch gives
						// that row a package of its own with Uid 0 and OptionQuantity 1. For
						// example, rows (group 3, package 7, product A), (group 3, package 7,
						// product B) and (group 3, no package, product C) give group 3 two
						// packages: package 7 holding A and B, and a Uid-0 package holding C.
						if (packageUid > 0L)
						{
							if (!packagesByUid.TryGetValue(packageUid, out package))
							{
								package = new PromotionOptionPackage();
								package.Uid = packageUid;
								if (DBNull.Value != reader["packageOptionQuantity"])
								{
									package.OptionQuantity = new decimal?(Convert.ToDecimal(reader["packageOptionQuantity"]));
								}
								// The package is recorded by uid before being linked to a group,
								// so later rows for the same package reuse it and do not add it to
								// a group list again.
								packagesByUid[packageUid] = package;
								long groupUid = Convert.ToInt64(reader["promotionProductRedemptionGroupUid"]);
								List<PromotionOptionPackage> groupPackages;
								if (!packagesByGroupUid.TryGetValue(groupUid, out groupPackages))
								{
									groupPackages = new List<PromotionOptionPackage>();
									packagesByGroupUid[groupUid] = groupPackages;
								}
								groupPackages.Add(package);
							}
						}
						else
						{
							package = new PromotionOptionPackage();
							package.Uid = packageUid;
							package.OptionQuantity = new decimal?(decimal.One);
							long groupUid = Convert.ToInt64(reader["promotionProductRedemptionGroupUid"]);
							List<PromotionOptionPackage> groupPackages;
							if (!packagesByGroupUid.TryGetValue(groupUid, out groupPackages))
							{
								groupPackages = new List<PromotionOptionPackage>();
								packagesByGroupUid[groupUid] = groupPackages;
							}
							groupPackages.Add(package);
						}
						// Each row adds one product entry, tagged with its package uid (0 for a
						// standalone product), to whichever package it was assigned above.
						PromotionProductRedemptionNew promotionProductRedemptionNew = new PromotionProductRedemptionNew();
						promotionProductRedemptionNew.PromotionOptionPackageUid = packageUid;
						if (DBNull.Value != reader["uid"])
						{
							promotionProductRedemptionNew.Uid = Convert.ToInt64(reader["uid"]);
						}
						if (DBNull.Value != reader["productUid"])
						{
							promotionProductRedemptionNew.ProductUid = Convert.ToInt64(reader["productUid"]);
						}
						package.PromotionProductRedemptions.Add(promotionProductRedemptionNew);
					}
				}
			}
			catch (Exception ex)
			{
				LoggerFactory.GetLogger().ErrorAsync("查询满额返现时出错" + ex.Message);
				throw ex;
			}
			return packagesByGroupUid;
		}
	}
}
