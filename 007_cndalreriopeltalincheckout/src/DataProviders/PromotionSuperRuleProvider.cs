/*
 * Loads the stacking rules of enabled promotions from SQLite, each with its items.
 * QueryPromotionSuperRules builds the query and its parameters from the optional filters.
 * LoadPromotionSuperRules reads the rows and merges the item rows onto one rule per uid, in the
 * order each uid first appears.
 */
using cn.dalrerio.peltalin.checkout.domain;
using System;
using PeltaLin.Domain.Objects;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace DataProviders
{
    internal class PromotionSuperRuleProvider
    {
        /// <summary>
        /// 查询活动的叠加规则
        /// </summary>
        internal static List<PromotionSuperRule> QueryPromotionSuperRules(int? userId, DateTime? date, long? promotionCouponUid) {
            var sqlParams = new List<SQLiteParameter>();
            var sqlSafe = "select r.uid,r.promotionType,r.promotionRuleUid,r.superPromotionType,r.levelType,r.superType ";
            sqlSafe += ",ri.uid riuid,ri.promotionRuleUid ripromotionRuleUid,ri.levelType as rilevelType,ri.superType as risuperType ";
            sqlSafe += "from promotionsuperrule r ";
            // The inner join to promotionrule limits the results to rules whose promotion exists
            // for the same user and is enabled.
            sqlSafe += "join promotionrule pr on r.promotionRuleUserId = pr.userId and r.promotionRuleUid = pr.uid ";
            sqlSafe += "left join promotionsuperruleitem ri on r.userId = ri.userId and r.uid = ri.superRuleUid ";
            sqlSafe += "where pr.enable = 1 ";
            if (date != null)
            {
                // date() cuts the start down to its day, so a promotion starting later on the
                // given day still matches, while the end is compared with the full timestamp.
                sqlSafe += "and date(pr.startDatetime) <= @NowDate and pr.endDatetime >= @NowDate ";
                // The date is sent as text with one fractional digit, so both comparisons are made
                // against this string.
                sqlParams.Add(new SQLiteParameter("@NowDate", date.Value.ToString("yyyy-MM-dd HH:mm:ss.f")));
            }
            // Without a coupon uid, rules for every coupon are returned.
            if (promotionCouponUid.HasValue)
            {
                sqlSafe += "and pr.promotionCouponUid = @PromotionCouponUid ";
                sqlParams.Add(new SQLiteParameter("@PromotionCouponUid", promotionCouponUid));
            }
            return LoadPromotionSuperRules(sqlSafe, sqlParams);
        }

        private static List<PromotionSuperRule> LoadPromotionSuperRules(string sqlSafe, List<SQLiteParameter> param)
        {
            var dataDict = new Dictionary<long, PromotionSuperRule>();
            var dataList = new List<PromotionSuperRule>();
            try
            {
                // The using block closes the reader before the list is returned, including when a
                // row fails to convert.
                using (var reader = DBHelper.GetReader(sqlSafe, param.ToArray()))
                {
                    while (reader.Read())
                    {
                        // Convert.ToInt64 throws on DBNull, so the rule columns must be set; only
                        // the item columns are checked for nulls.
                        var uid = Convert.ToInt64(reader["uid"]);
                        PromotionSuperRule data;
                        if (dataDict.TryGetValue(uid, out data) == false)
                        {
                            data = new PromotionSuperRule
                            {
                                Uid = uid
                                , PromotionType = Convert.ToString(reader["promotionType"])
                                , PromotionRuleUid = Convert.ToInt64(reader["promotionRuleUid"])
                                , SuperPromotionType = Convert.ToString(reader["superPromotionType"])
                                , LevelType = Convert.ToInt32(reader["levelType"])
                                , SuperType = Convert.ToInt32(reader["superType"])
                            };
                            dataDict[uid] = data;
                            dataList.Add(data);
                        }
                        // The left join gives a rule without items one row whose item columns are
                        // DBNull; only rows with an item uid add an item.
                        if (System.DBNull.Value != reader["riuid"])
                        {
                            var itemData = new PromotionSuperRuleItem();
                            itemData.Uid = Convert.ToInt64(reader["riuid"]);
                            itemData.PromotionRuleUid = Convert.ToInt64(reader["ripromotionRuleUid"]);
                            itemData.LevelType = Convert.ToInt32(reader["rilevelType"]);
                            itemData.SuperType = Convert.ToInt32(reader["risuperType"]);
                            data.Items.Add(itemData);
                        }
                    }
                }
                return dataList;
            }
            catch (Exception e)
            {
                PeltaLin.Infrastructure.Data.Log.LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw e;
            }
        }
    }
}
