using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品选择范围规则
	/// </summary>
    public class SyncProductSelectionRuleItem : Entity
	{
        /// <summary>
        /// 唯一标识
        /// </summary>
		[UniqueField]
		public long uid { get; set; }
		
        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long userId { get; set; }
		
        /// <summary>
        /// 商品选择范围规则
        /// </summary>
		public long productSelectionRuleUid { get; set; }
		
        /// <summary>
        /// PRODUCT 商品，CATEGORY 分类
        /// </summary>
		public String entityType { get; set; }
		
        /// <summary>
        /// 选择范围（entityType限定商品ID 或 entityType限定分类ID）
        /// </summary>
		public long entityKey { get; set; }
		
        /// <summary>
        /// 选择范围规则，1LIMIT 限定范围，2EXCLUDE 排除范围
        /// </summary>
		public int includeType { get; set; }
	}
}
