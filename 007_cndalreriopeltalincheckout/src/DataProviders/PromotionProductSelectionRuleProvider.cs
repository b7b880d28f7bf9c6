/*
 * Loads product selection rules together with their items and turns them into
 * PromotionProductSelectionRule objects that hold include and exclude sets. Both public methods
 * join each rule to its items, so a rule yields one row per item. setRule fills the rule's own
 * fields from the first row, setRuleItem appends the item from each row, and parseRule sorts the
 * items by entity type into product, category, tag and brand sets and decides IncludeAll. A
 * missing or zero rule uid gives a rule that includes everything and is marked IsHistory.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure.Extensions;

namespace DataProviders
{
	internal class PromotionProductSelectionRuleProvider
	{
		/// <summary>
		/// Builds the rules through ruleDict and ruleList, which the row callback fills, so several
		/// rows with the same uid merge into one rule and rules keep the order in which their first
		/// row arrives. The uids are inlined as a comma-joined list, for example 4 and 11 give
		/// "IN(4,11)".
		/// </summary>
		public static List<PromotionProductSelectionRule> getPromotionProductSelectionRules(List<long> selectionRuleUids)
		{
			string sql = "select r.uid, r.isIncludeAll, ri.uid as iuid, ri.entityType, ri.entityKey, ri.includeType, ri.`group` ";
			// The left join still returns one row with NULL item columns for a rule that has no
			// items, so that rule is still created.
			sql += "from PromotionProductSelectionRule r left join PromotionProductSelectionRuleItem ri on r.uid = ri.productSelectionRuleUid ";
			sql += string.Format("where r.uid IN({0}) ", string.Join<long>(",", selectionRuleUids));
			List<PromotionProductSelectRule> ruleList = new List<PromotionProductSelectRule>();
			Dictionary<long, PromotionProductSelectRule> ruleDict = new Dictionary<long, PromotionProductSelectRule>();
			DBHelper.GetEntities<PromotionProductSelectRule>((DataRow row) => {
				long ruleUid = row.GetValue("uid", 0L, null, null);
				PromotionProductSelectRule promotionProductSelectRule = null;
				if (!ruleDict.TryGetValue(ruleUid, out promotionProductSelectRule))
				{
					promotionProductSelectRule = new PromotionProductSelectRule();
					PromotionProductSelectionRuleProvider.setRule(promotionProductSelectRule, row);
					ruleDict[ruleUid] = promotionProductSelectRule;
					ruleList.Add(promotionProductSelectRule);
				}
				PromotionProductSelectionRuleProvider.setRuleItem(promotionProductSelectRule, row);
				return promotionProductSelectRule;
			}, sql, new SQLiteParameter[0]);
			return (from i in ruleList
			select PromotionProductSelectionRuleProvider.parseRule(i)).ToList<PromotionProductSelectionRule>();
		}

		public static PromotionProductSelectionRule getPromotionProductSelectionRule(long? promotionProductSelectionRuleUid)
		{
			PromotionProductSelectRule rule = new PromotionProductSelectRule();
			// A null or zero uid skips the query, and parseRule turns the blank rule (Uid 0) into
			// an include-all, IsHistory rule. A uid that matches no row ends the same way.
			if (promotionProductSelectionRuleUid == null || promotionProductSelectionRuleUid.GetValueOrDefault() == 0L)
			{
				return PromotionProductSelectionRuleProvider.parseRule(rule);
			}
			string sql = "select r.uid, r.isIncludeAll, ri.uid as iuid, ri.entityType, ri.entityKey, ri.includeType, ri.`group` ";
			sql += "from PromotionProductSelectionRule r left join PromotionProductSelectionRuleItem ri on r.uid = ri.productSelectionRuleUid ";
			sql = sql + "where r.uid = " + promotionProductSelectionRuleUid.Value;
			// Every row writes into the same rule object: setRule only takes effect on the first
			// row, and each row adds its item.
			DBHelper.GetEntities<PromotionProductSelectRule>((DataRow row) => {
				PromotionProductSelectionRuleProvider.setRule(rule, row);
				PromotionProductSelectionRuleProvider.setRuleItem(rule, row);
				return rule;
			}, sql, new SQLiteParameter[0]);
			return PromotionProductSelectionRuleProvider.parseRule(rule);
		}

		private static PromotionProductSelectionRule parseRule(PromotionProductSelectRule rule)
		{
			PromotionProductSelectionRule promotionProductSelectionRule = new PromotionProductSelectionRule();
			// A rule with no positive uid is treated as matching every product and is flagged
			// IsHistory.
			if (rule.Uid <= 0L)
			{
				promotionProductSelectionRule.IsHistory = true;
				promotionProductSelectionRule.IncludeAll = true;
				return promotionProductSelectionRule;
			}
			foreach (PromotionProductSelectionRuleItem promotionProductSelectionRuleItem in rule.Items)
			{
				if (promotionProductSelectionRuleItem.EntityType == "product")
				{
					// Only IncludeType 1 counts as include; any other value puts the key in the
					// matching except set.
					if (promotionProductSelectionRuleItem.IncludeType == 1)
					{
						promotionProductSelectionRule.IncludeProductUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
					else
					{
						promotionProductSelectionRule.ExceptProductUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
				}
				else if (promotionProductSelectionRuleItem.EntityType == "category" || promotionProductSelectionRuleItem.EntityType == "categoryForVirtually")
				{
					if (promotionProductSelectionRuleItem.IncludeType == 1)
					{
						promotionProductSelectionRule.IncludeCategoryUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
					else
					{
						promotionProductSelectionRule.ExceptCategoryUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
				}
				else if (promotionProductSelectionRuleItem.EntityType == "productTag")
				{
					if (promotionProductSelectionRuleItem.IncludeType == 1)
					{
						promotionProductSelectionRule.IncludeTagUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
					else
					{
						promotionProductSelectionRule.ExceptTagUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
				}
				else if (promotionProductSelectionRuleItem.EntityType == "productBrand")
				{
					if (promotionProductSelectionRuleItem.IncludeType == 1)
					{
						promotionProductSelectionRule.IncludeBrandUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
					else
					{
						promotionProductSelectionRule.ExceptBrandUids.Add(promotionProductSelectionRuleItem.EntityKey);
					}
				}
				else
				{
					// Entity types not handled above are skipped, except "categoryForWriteOff" and
					// "venuetimecard". Either of those makes the method return a fresh rule with
					// IncludeAll false, IsHistory false and empty sets, and everything gathered so
					// far is dropped.
					if (!(promotionProductSelectionRuleItem.EntityType == "categoryForWriteOff") && !(promotionProductSelectionRuleItem.EntityType == "venuetimecard"))
					{
						continue;
					}
					promotionProductSelectionRule = new PromotionProductSelectionRule();
					promotionProductSelectionRule.IsHistory = false;
					promotionProductSelectionRule.IncludeAll = false;
					promotionProductSelectionRule.Uid = rule.Uid;
					return promotionProductSelectionRule;
				}
			}
			promotionProductSelectionRule.Uid = rule.Uid;
			promotionProductSelectionRule.IncludeTagGroup = rule.IncludeTagGroup;
			promotionProductSelectionRule.ExceptTagGroup = rule.ExceptTagGroup;
			// IncludeAll is true when isIncludeAll is NULL and no include set has entries, or when
			// isIncludeAll is 1. For example, NULL with only an excluded product gives true (all
			// products except that one), NULL with one included product gives false, and 0 with no
			// items gives false.
			promotionProductSelectionRule.IncludeAll = (!(rule.IsIncludeAll != null || promotionProductSelectionRule.IncludeProductUids.Count > 0 || promotionProductSelectionRule.IncludeCategoryUids.Count > 0 || promotionProductSelectionRule.IncludeTagUids.Count > 0 || promotionProductSelectionRule.IncludeBrandUids.Count > 0) || (rule.IsIncludeAll.GetValueOrDefault() == 1 && rule.IsIncludeAll != null));
			return promotionProductSelectionRule;
		}

		private static void setRule(PromotionProductSelectRule rule, DataRow row)
		{
			// A non-zero Uid means the rule fields are already set, so later rows for the same
			// rule leave them unchanged.
			if (rule.Uid != 0L)
			{
				return;
			}
			rule.Uid = row.GetValue("uid", 0L, null, null);
			rule.IsIncludeAll = row.GetNullableValue<int>("isIncludeAll", null, null, null);
		}

		private static void setRuleItem(PromotionProductSelectRule rule, DataRow row)
		{
			long? nullableValue = row.GetNullableValue<long>("iuid", null, null, null);
			// A NULL item uid is a rule row with no item from the left join, so nothing is added.
			if (nullableValue == null)
			{
				return;
			}
			PromotionProductSelectionRuleItem promotionProductSelectionRuleItem = new PromotionProductSelectionRuleItem();
			promotionProductSelectionRuleItem.Uid = nullableValue.Value;
			promotionProductSelectionRuleItem.EntityKey = row.GetValue("entityKey", 0L, null, null);
			promotionProductSelectionRuleItem.EntityType = row.GetValue<string>("entityType", null, null, null);
			promotionProductSelectionRuleItem.IncludeType = row.GetValue("includeType", 0, null, null);
			promotionProductSelectionRuleItem.Group = row.GetNullableValue<int>("group", null, null, null);
			rule.Items.Add(promotionProductSelectionRuleItem);
		}
	}
}
