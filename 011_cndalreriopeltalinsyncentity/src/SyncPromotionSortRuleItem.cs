/*
 * Ranks one promotion rule by priority inside the sort rule named by promotionSortRuleUid.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionSortRuleItem : Entity
	{
		public  long uid { get; set; }
		
		public  int userId { get; set; }
		
		public  long promotionSortRuleUid { get; set; }
		
		public  int priority { get; set; }
		
		public  int promotionRuleUserId { get; set; }
		
		public  long promotionRuleUid { get; set; }
	}
}
