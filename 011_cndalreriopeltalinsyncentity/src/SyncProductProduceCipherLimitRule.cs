using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品/菜品制作口令组限制规则
	/// </summary>
    public class SyncProductProduceCipherLimitRule : Entity
	{
        /// <summary>
        /// uid
        /// </summary>
        [UniqueField]
		public long uid { get; set; }

        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long userId { get; set; }

        /// <summary>
        /// 制作口令类型
        /// </summary>
		public int cipherType { get; set; }

        /// <summary>
        /// 商品加料组uid
        /// </summary>
		public long productAttributePackageUid { get; set; }

        /// <summary>
        /// 系统创建时间
        /// </summary>
		public DateTime sysCreateTime { get; set; }
		
        /// <summary>
        /// 系统更新时间
        /// </summary>
		public DateTime sysUpdateTime { get; set; }		
	}
}
