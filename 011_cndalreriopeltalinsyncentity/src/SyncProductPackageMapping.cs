namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// 商品组合映射关系
	/// </summary>
    public class SyncProductPackageMapping : Entity
	{
		//组合商品ID
		public  int packageUserId { get; set; }
		
		/// <summary>
		/// packageUserId and packageUid together point to the parent package.
		/// </summary>
		public  long packageUid { get; set; }
		
		/// <summary>
		/// 固定明细商品ID
		/// </summary>
		public  long productUid { get; set; }
		
        /// <summary>
        /// 商品映射类型：0自选商品组的范围类型  1固定商品组合的明细商品类型
        /// </summary>
		public  short? mappingType { get; set; }

        /// <summary>
        /// 促销优惠规则所属者用户编号
        /// </summary>
		public  long? promotionRuleUserId { get; set; }

        /// <summary>
        /// 促销优惠规则UID
        /// </summary>
		public  long? promotionRuleUid { get; set; }
	}
}
