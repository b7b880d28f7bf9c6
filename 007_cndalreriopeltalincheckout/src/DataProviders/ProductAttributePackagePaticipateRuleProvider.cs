/*
 * Loads product attribute package participation rules from SQLite and folds them into one rule
 * object per package. queryRules builds the query. LoadRules runs it and merges the joined item
 * rows into one record per rule uid. parseRules then groups those records by package, turning each
 * pairing of promotion type and include type into a flag or a uid list. Nothing is cached, so each
 * call queries again.
 */
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace DataProviders
{
    internal class ProductAttributePackagePaticipateRuleProvider
    {
        /// <summary>
        /// 查询商品属性包参与规则
        /// </summary>
        public static List<ProductAttrPackPartRule> queryRules() {
            var sqlParams = new List<SQLiteParameter>();
            var sql = "select ar.uid,ar.packageUid,ar.promotionType,ar.includeType ";
            sql += ",ari.promotionRuleUid ";
            // The left join keeps rules that have no item rows; for those rows the item column
            // carries no uid, and LoadRules adds nothing.
            sql += "from productattributepackagepaticipaterule ar left join productattributepackagepaticipateruleitem ari on ar.uid = ari.ruleUid and ar.userId = ari.ruleUserId ";
            var rules = LoadRules(sql, sqlParams);

            return parseRules(rules);
        }

        private static List<ProductAttrPackPartRule> parseRules(Dictionary<long, ProductAttributePackagePaticipateRule> rules)
        {
            Dictionary<long, ProductAttrPackPartRule> packRuleDict = new Dictionary<long, ProductAttrPackPartRule>();
            List<ProductAttrPackPartRule> packRuleList = new List<ProductAttrPackPartRule>();
            // Several rules can share one package, and the dictionary finds the entry made earlier
            // so their settings accumulate on a single object. Example: package 7 has a type 1,
            // include 3 rule holding uids 10 and 11, and a type 2, include 2 rule; it ends as one
            // entry with ActIncludeRuleUids 10, 11 and CouponExcludeAll set.
            foreach(var kvp in rules)
            {
                var rule = kvp.Value;
                ProductAttrPackPartRule packRule;
                if (packRuleDict.TryGetValue(rule.PackageUid, out packRule) == false)
                {
                    packRule = new ProductAttrPackPartRule();
                    packRule.PackageUid = rule.PackageUid;
                    packRuleDict[rule.PackageUid] = packRule;
                    packRuleList.Add(packRule);
                }
                // Type 1 fills the Act fields and type 2 the Coupon fields; a rule of any other
                // type still creates its package entry but sets nothing on it.
                if (rule.PromotionType == 1)
                {
                    if (rule.IncludeType == 1)
                    {
                        packRule.ActIncludeAll = true;
                    }
                    else if (rule.IncludeType == 2)
                    {
                        packRule.ActExcludeAll = true;
                    }
                    else if (rule.IncludeType == 3)
                    {
                        packRule.ActIncludeRuleUids.AddRange(rule.PromotionRuleUids);
                    }
                    else
                    {
                        // Include types 1 and 2 set the all flags and 3 adds the listed uids as
                        // includes; every other value, 0 included, adds them as excludes.
                        packRule.ActExcludeRuleUids.AddRange(rule.PromotionRuleUids);
                    }
                }
                else if (rule.PromotionType == 2)
                {
                    if (rule.IncludeType == 1)
                    {
                        packRule.CouponIncludeAll = true;
                    }
                    else if (rule.IncludeType == 2)
                    {
                        packRule.CouponExcludeAll = true;
                    }
                    else if (rule.IncludeType == 3)
                    {
                        packRule.CouponIncludeRuleUids.AddRange(rule.PromotionRuleUids);
                    }
                    else
                    {
                        packRule.CouponExcludeRuleUids.AddRange(rule.PromotionRuleUids);
                    }
                }
            }
            return packRuleList;
        }

        private static Dictionary<long, ProductAttributePackagePaticipateRule> LoadRules(string sql, List<SQLiteParameter> param) {
            Dictionary<long, ProductAttributePackagePaticipateRule> map = new Dictionary<long, ProductAttributePackagePaticipateRule>();
            try
            {
                // The result is the map this callback fills for each row. Rows repeating a rule
                // uid, one per joined item, reuse the record made from the first row and only
                // contribute their item uid.
                var list = DBHelper.GetEntities(row => {
                    long uid = row.GetValue<long>("uid");
                    ProductAttributePackagePaticipateRule data;
                    if (map.TryGetValue(uid, out data) == false)
                    {
                        data = new ProductAttributePackagePaticipateRule
                        {
                            Uid = uid
                            ,PackageUid = row.GetValue<long>("packageUid")
                            ,PromotionType = row.GetValue<int>("promotionType")
                            ,IncludeType = row.GetValue<int>("includeType")
                        };
                        map[uid] = data;
                    }
                    long promotionRuleUid = row.GetValue<long>("promotionRuleUid");
                    // Only positive item uids are kept, so a rule without items ends with an empty
                    // list.
                    if (promotionRuleUid > 0) {
                        data.PromotionRuleUids.Add(promotionRuleUid);
                    }
                    return promotionRuleUid;
                }, sql, param.ToArray());
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw e;
            }

            return map;
        }
    }
}
