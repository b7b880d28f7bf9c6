/*
 * Orders promotion configurations by where their rule Uid sits in the sort rule's list, with the
 * original list order breaking ties.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
	public class PromotionCustomComparator<T> : IComparer<T> where T : PromotionRuleConfiguration
	{
		protected DiscountContext context;
		protected Dictionary<T, int> promotionDict;
		protected Dictionary<long, int> promotionSortDict;
		/// <summary>
		/// Indexes both lists by position; an entry that appears twice keeps its last position.
		/// </summary>
		public PromotionCustomComparator(DiscountContext context, PromotionSortRule sortRule, List<T> promotions)
		{
			this.context = context;
			promotionDict = new Dictionary<T, int>(promotions.Count);
			for (int i = 0; i < promotions.Count; i++)
			{
				promotionDict[promotions[i]] = i;
			}
			var tmpIntArray = sortRule.PromotionRuleUids;
			promotionSortDict = new Dictionary<long, int>(tmpIntArray.Count);
			for(int i=0; i < tmpIntArray.Count; i++)
			{
				promotionSortDict[tmpIntArray[i]] = i;
			}
		}
		public virtual int Compare(T l, T r)
		{
			int leftPriority;
			// A rule missing from the sort rule is placed after every configured
			// rule.
			if (!promotionSortDict.TryGetValue(l.PromotionRule.Uid, out leftPriority))
			{
				leftPriority = promotionSortDict.Count;
			}
			int rightPriority;
			if (!promotionSortDict.TryGetValue(r.PromotionRule.Uid, out rightPriority))
			{
				rightPriority = promotionSortDict.Count;
			}
			// A lower position sorts first; for example, positions 0 and 2 give -2.
			int result = leftPriority - rightPriority;
			if (result != 0)
			{
				return result;
			}
			// Ties fall back to input order. Comparing an item that was not passed to the
			// constructor throws KeyNotFoundException.
			return (promotionDict[l] - promotionDict[r]);
		}
	}
}
