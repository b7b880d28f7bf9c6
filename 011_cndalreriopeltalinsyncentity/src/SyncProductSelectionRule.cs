using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 商品选择范围规则
	/// </summary>
    public class SyncProductSelectionRule : Entity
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
        /// 使用场景：1低价商品补差价2口令验证3自助点餐商品范围4称重订单5电子价签范围
        /// </summary>
		public short useType { get; set; }
		
		/// <summary>
		/// A short flag; when it means all, the items may be ignored.
		/// </summary>
		public short isIncludeAll { get; set; }
	}
}
