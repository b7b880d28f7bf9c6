/*
 * Carries the paging position of a group promotion, made of the page within the group, the page
 * within the rule and the group rule uid, and tells whether two positions match.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
	/// <summary>
	/// 活动-规则，优惠组合，分页信息
	/// </summary>
	public class GroupPage
	{

		/// <summary>
		/// Both start as empty strings, so isSame can call Equals on them on a fresh instance.
		/// </summary>
		private string rulePageInGroup = "";
		private string itemPageInRule = "";
        private long? groupPromotionRuleUid;

		public virtual string RulePageInGroup
		{
			get
			{
				return rulePageInGroup;
			}
			set
			{
				this.rulePageInGroup = value;
			}
		}


		public virtual string ItemPageInRule
		{
			get
			{
				return itemPageInRule;
			}
			set
			{
				this.itemPageInRule = value;
			}
		}

		public virtual long? GroupPromotionRuleUid
		{
			get
			{
				return groupPromotionRuleUid;
			}
			set
			{
				this.groupPromotionRuleUid = value;
			}
		}


		public virtual bool isSame(GroupPage groupPage)
		{
			// GetValueOrDefault maps null to 0, so a missing uid and a uid of 0 count as equal.
			if (groupPromotionRuleUid.GetValueOrDefault() != groupPage.GroupPromotionRuleUid.GetValueOrDefault())
			{
				return false;
			}

			// Case is ignored under the current culture, so "A1" and "a1" match.
			if (!rulePageInGroup.Equals(groupPage.RulePageInGroup, StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}

			if (!itemPageInRule.Equals(groupPage.ItemPageInRule, StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}

			return true;
		}
	}

}
