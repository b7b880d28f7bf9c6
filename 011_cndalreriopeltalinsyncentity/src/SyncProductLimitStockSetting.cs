/*
 * The header of a stock-limit setting for products or categories. SyncProductLimitStockSettingItem
 * rows point back to it through settingUserId and settingUid.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品/分类库存限领规则
	/// </summary>
    public class SyncProductLimitStockSetting : Entity
	{
        [UniqueField]
		public long uid { get; set; }
		
		public long userId { get; set; }
		
		public long categoryNum { get; set; }

        /// <summary>
        /// 是否启用，0没有启用1启用
        /// </summary>
		public short enable { get; set; }

		public long createUserId { get; set; }
		
		/// <summary>
		/// This is nullable while createUserId is not, so a setting can be stored with no cashier.
		/// </summary>
		public long? createCashierUid { get; set; }
		
		/// <summary>
		/// Null here is distinct from 0.
		/// </summary>
		public short? isIncludeAll { get; set; }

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
