/*
 * Assigns one cashier to a promotion rule. userId and uid are the two properties tagged
 * UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionAssignCashier : Entity
	{
		/// <summary>
		/// id is not tagged, and userId is an int while promotionRuleUserId is a long.
		/// </summary>
		public  int id { get; set; }
		
		[UniqueField]
		public  int userId { get; set; }
		
		[UniqueField]
		public  long uid { get; set; }

		/// <summary>
        /// 收银员的uid
		/// </summary>
		public  long cashierUid { get; set; }
		
		public  long promotionRuleUserId { get; set; }
		
		public  long promotionRuleUid { get; set; }
		
		public  DateTime datetime { get; set; }
	}
}
