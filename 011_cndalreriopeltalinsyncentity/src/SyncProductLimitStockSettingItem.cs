/*
 * One line of a stock-limit setting, found by settingUserId plus settingUid. It names a category
 * or a product, and its includeType is 1 to limit or 2 to exclude.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品/分类库存限领明细项
	/// </summary>
    public class SyncProductLimitStockSettingItem : Entity
	{
		public long id { get; set; }
		
		public long settingUserId { get; set; }
		
		public long settingUid { get; set; }
		
		/// <summary>
		/// categoryUid and productUid are both nullable, so either can be left unset.
		/// </summary>
		public long? categoryUid { get; set; }
		
		public short? entityType { get; set; }
		
		public long? productUid { get; set; }

        /// <summary>
        /// 选择范围规则，1LIMIT 限定范围，2EXCLUDE 排除范围
        /// </summary>
		public short? includeType { get; set; }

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
