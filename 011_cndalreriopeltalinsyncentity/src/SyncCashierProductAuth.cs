using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// 二维表 - “收银员 * 分类权限” 表
	/// </summary>
	public class SyncCashierProductAuth : Entity 
	{
        /// <summary>
        /// 用户ID
        /// </summary>
		public long userId {get; set;}
	
		/// <summary>
		/// 收银员UID
		/// </summary>
		[cn.dalrerio.peltalin.sync.mapping.UniqueField()]
		public long cashierUid {get; set;}
	
		/// <summary>
        ///  商品分类UID
		/// </summary>
		[cn.dalrerio.peltalin.sync.mapping.UniqueField()]
		public long categoryUid {get; set;}
	}
}
