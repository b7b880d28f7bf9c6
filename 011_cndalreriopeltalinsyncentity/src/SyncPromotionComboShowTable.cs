using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 促销组合优惠餐台小项 (A_SELLER)
	/// </summary>
    public class SyncPromotionComboShowTable : Entity
	{
		/// <summary>
		/// This is the only unique field; the parent combo group is found by both
		/// promotionComboGroupUid and promotionComboGroupUserId.
		/// </summary>
		[UniqueField]
		public long uid { get; set; }
		
        /// <summary>
        /// 组合优惠父级uid
        /// </summary>
		public long promotionComboGroupUid { get; set; }
		
        /// <summary>
        /// 展示餐台uid
        /// </summary>
		public long tableUid { get; set; }
		
        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long userId { get; set; }
		
        /// <summary>
        /// 组合优惠父级所属者
        /// </summary>
		public long promotionComboGroupUserId { get; set; }
	}
}
