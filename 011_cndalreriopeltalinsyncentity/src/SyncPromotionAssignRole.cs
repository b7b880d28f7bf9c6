/*
 * Assigns a role to a promotion rule in the same shape as SyncPromotionAssignCashier, but with a
 * long userId and no UniqueField tags.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionAssignRole : Entity
	{
		public  long userId { get; set; }
		
		public  long uid { get; set; }
		
		public  long roleUid { get; set; }
		
		public  long promotionRuleUserId { get; set; }
		
		public  long promotionRuleUid { get; set; }
		
		public  DateTime datetime { get; set; }
	}
}
