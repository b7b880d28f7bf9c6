/*
 * Loads share rules with status 1 from SQLite, together with their order entries, product sets and
 * exclusions. QueryRules runs the main query through LoadRules. When any rule comes back, it
 * indexes the rules by uid so that InitProductSets and InitExclusions can attach rows from two
 * further queries. Finally, InitPairCustomProducts reshapes the product sets of one kind of rule.
 * The helpers change the rule objects in place rather than returning results, and the pairing step
 * has to run after the product sets are loaded.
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
    internal class PromotionShareRuleProvider
    {
        /// <summary>
        /// 查询分享活动规则
        /// </summary>
        internal static List<PromotionShareRule> QueryRules(int? userId, DateTime? date) {
            var sqlParams = new List<SQLiteParameter>();
            var sql = "select r.uid,r.name,r.type,r.promotionType,r.promotionRuleUid,r.productStack ";
            sql += ",ro.uid as rouid,ro.promotionType as roPromotionType,ro.promotionRuleUid as roPromotionRuleUid,ro.sameTypeShare as roSameTypeShare ";
            sql += "from promotionsharerule r ";
            // This is an inner join, so a share rule with no order rows is not returned at all.
            sql += "join promotionshareruleorder ro on r.uid = ro.shareRuleUid ";
            sql += "where r.status=1 ";
            // LoadRules adds each rule when it first meets its uid, so with this ordering the list
            // comes back newest first.
            sql += "order by r.createdDatetime desc ";
            var result = LoadRules(sql, sqlParams);
            // The follow-up queries filter on the loaded uids, so they only run when there is at
            // least one rule.
            if (result.Any())
            {
                // ToDictionary would throw on a repeated uid, but LoadRules has already merged
                // rows per uid, so each key occurs once.
                var ruleDict = result.ToDictionary(i => i.Uid);

                InitProductSets(userId, ruleDict);

                InitExclusions(userId, ruleDict);

                InitPairCustomProducts(result);
            }
            return result;
        }

        private static void InitPairCustomProducts(List<PromotionShareRule> rules)
        {
            foreach(var rule in rules)
            {
                // Only rules of type 2 with productStack 2 are reshaped: every product of every
                // set becomes its own set, paired with a template that stands for the share rule's
                // own promotion. Example: set A with p1 and p2 and set B with p3 become three
                // sets, p1 with T, p2 with T and p3 with T, all holding the same template
                // instance. The new sets carry only ShareRuleUid, with no Uid or Name.
                if(rule.Type == 2 && rule.ProductStack == 2)
                {
                    // A matching rule with no sets keeps its empty list unchanged.
                    if (rule.ProductSets.Any())
                    {
                        PromotionShareRuleProduct template = new PromotionShareRuleProduct();
                        template.ShareRuleUid = rule.Uid;
                        template.PromotionType = rule.PromotionType;
                        template.PromotionRuleUid = rule.PromotionRuleUid;

                        var newProductSets = new List<PromotionShareRuleProductSet>();
                        foreach(var productSet in rule.ProductSets)
                        {
                            foreach(var product in productSet.Products)
                            {
                                var newProductSet = new PromotionShareRuleProductSet();
                                newProductSet.ShareRuleUid = productSet.ShareRuleUid;
                                newProductSet.Products.Add(product);
                                newProductSet.Products.Add(template);
                                newProductSets.Add(newProductSet);
                            }
                        }

                        rule.ProductSets = newProductSets;
                    }
                }
            }
        }

        private static void InitExclusions(int? userId, Dictionary<long, PromotionShareRule> ruleDict)
        {
            var sqlParams = new List<SQLiteParameter>();
            var sql = $"select r.uid,r.shareRuleUid,r.promotionType,r.promotionRuleUid,r.levelType ";
            sql += "from promotionshareruleexclusion r ";
            // The uid list is written straight into the SQL text, so the parameter list stays
            // empty.
            sql += $"where r.shareRuleUid in({string.Join(",", ruleDict.Keys)}) ";
            try
            {
                var list = DBHelper.GetEntities(row => {
                    var exclusion = new PromotionShareRuleExclusion();
                    exclusion.Uid = row.GetValue<long>("uid");
                    exclusion.ShareRuleUid = row.GetValue<long>("shareRuleUid");
                    exclusion.PromotionRuleUid = row.GetValue<long>("promotionRuleUid");
                    exclusion.PromotionType = row.GetValue<string>("promotionType");
                    exclusion.LevelType = row.GetValue<int>("levelType");

                    PromotionShareRule rule;
                    // Rows reach the rules inside this callback; a row whose share rule uid is not
                    // in the dictionary is dropped.
                    if (ruleDict.TryGetValue(exclusion.ShareRuleUid, out rule))
                    {
                        rule.Exclusions.Add(exclusion);
                    }

                    return exclusion;
                }, sql, sqlParams.ToArray());
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// 初始化套装组
        /// </summary>
        private static void InitProductSets(int? userId, Dictionary<long, PromotionShareRule> ruleDict)
        {
            var sqlParams = new List<SQLiteParameter>();
            var sql = $"select r.uid,r.name,r.shareRuleUid ";
            sql += $",ri.uid as riuid,ri.promotionType,ri.promotionRuleUid,ri.sameTypeShare ";
            sql += "from promotionshareruleproductset r ";
            // The inner join leaves out sets that have no product rows, and each remaining set
            // arrives once per product.
            sql += "join promotionshareruleproduct ri on r.uid = ri.shareRuleProductSetUid ";
            sql += $"where r.shareRuleUid in({string.Join(",", ruleDict.Keys)}) ";
            
            var dataDict = new Dictionary<long, PromotionShareRuleProductSet>();

            try
            {
                var list = DBHelper.GetEntities(row => {
                    var uid = row.GetValue<long>("uid");
                    PromotionShareRuleProductSet productSet;
                    // A set is created and attached to its rule only on its first row, so later
                    // rows for the same set add products without adding the set twice.
                    if (dataDict.TryGetValue(uid, out productSet) == false)
                    {
                        productSet = new PromotionShareRuleProductSet();
                        productSet.Uid = uid;
                        productSet.Name = row.GetValue<string>("name");
                        productSet.ShareRuleUid = row.GetValue<long>("shareRuleUid");
                        dataDict[uid] = productSet;

                        PromotionShareRule rule;
                        if(ruleDict.TryGetValue(productSet.ShareRuleUid, out rule))
                        {
                            rule.ProductSets.Add(productSet);
                        }
                    }

                    var riuid = row.GetValue<long>("riuid");
                    // A product uid of 0 adds nothing to the set.
                    if(riuid != 0)
                    {
                        var product = new PromotionShareRuleProduct();
                        product.Uid = riuid;
                        product.PromotionRuleUid = row.GetValue<long>("promotionRuleUid");
                        product.PromotionType = row.GetValue<string>("promotionType");
                        // sameTypeShare is true only for the value 1.
                        product.SameTypeShare = row.GetValue<int>("sameTypeShare") == 1;
                        productSet.Products.Add(product);
                    }

                    return productSet;
                }, sql, sqlParams.ToArray());
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw e;
            }
        }


        /// <summary>
        /// Rows repeat the rule columns once per order entry. Rules are therefore merged by uid,
        /// while dataList keeps them in the order each uid is first seen.
        /// </summary>
        private static List<PromotionShareRule> LoadRules(string sql, List<SQLiteParameter> param) {
            var dataDict = new Dictionary<long, PromotionShareRule>();
            var dataList = new List<PromotionShareRule>();
            try
            {
                var list = DBHelper.GetEntities(row => {
                    var uid = row.GetValue<long>("uid");
                    PromotionShareRule data;
                    if (dataDict.TryGetValue(uid, out data) == false)
                    {
                        data = new PromotionShareRule
                        {
                            Uid = uid
                            , Name = row.GetValue<string>("name")
                            , Type = row.GetValue<int>("type")
                            , PromotionRuleUid = row.GetValue<long>("promotionRuleUid")
                            , PromotionType = row.GetValue<string>("promotionType")
                            , ProductStack = row.GetValue<int>("productStack")
                        };
                        dataDict[uid] = data;
                        dataList.Add(data);
                    }

                    // Each joined row carries one order entry; a rouid of 0 adds no entry, and the
                    // rule itself is still kept.
                    var rouid = row.GetValue<long>("rouid");
                    if(rouid != 0)
                    {
                        var rule = new PromotionShareRuleOrder();
                        rule.Uid = rouid;
                        rule.PromotionRuleUid = row.GetValue<long>("roPromotionRuleUid");
                        rule.PromotionType = row.GetValue<string>("roPromotionType");
                        rule.SameTypeShare = row.GetValue<int>("roSameTypeShare") == 1;
                        data.Orders.Add(rule);
                    }
                    return data;
                }, sql, param.ToArray());
                return dataList;
            }
            catch (Exception e)
            {
                LoggerFactory.GetLogger().ErrorAsync(e.ToString());
                throw e;
            }
        }
    }
}
