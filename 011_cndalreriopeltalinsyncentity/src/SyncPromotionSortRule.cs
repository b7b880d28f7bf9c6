/*
 * Gives a promotion type string a priority for one merchant.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionSortRule : Entity
	{
		public  long uid { get; set; }
		
		public  int userId { get; set; }
		
		public  int priority { get; set; }
		
		public  String promotionType { get; set; }
	}
}
