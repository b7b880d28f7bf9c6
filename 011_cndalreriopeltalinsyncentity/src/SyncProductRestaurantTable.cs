using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品关联餐台
	/// </summary>
    public class SyncProductRestaurantTable : Entity
	{
        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long userId { get; set; }

        /// <summary>
        /// 商品uid
        /// </summary>
        [UniqueField]
		public long productUid { get; set; }

        /// <summary>
        /// 餐台uid
        /// </summary>
        [UniqueField]
		public long tableUid { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
		public DateTime createDatetime { get; set; }
		
        /// <summary>
        /// 系统更新时间
        /// </summary>
		public DateTime sysUpdateDatetime { get; set; }
		
	}
}
