using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 可拆分母商品
    /// </summary>
    public class SyncSeparableProduct : Entity
    {
        /// <summary>
        /// 所属者用户编号
        /// </summary>
        [UniqueField]
		public long userId { get; set; }

		/// <summary>
		/// userId and uid together form the unique key.
		/// </summary>
		[UniqueField]
		public long uid { get; set; }

        /// <summary>
        /// 商品UID
        /// </summary>
		public long productUid { get; set; }

        /// <summary>
        /// 创建用户ID
        /// </summary>
		public long createUserId { get; set; }

        /// <summary>
        /// 创建收银员ID
        /// </summary>
		public long? createCashierUid { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
		public DateTime createDatetime { get; set; }

        /// <summary>
        /// 系统更新时间
        /// </summary>
		public DateTime sysUpdateDatetime { get; set; }

        /// <summary>
        /// 母商品成本价的最低比例
        /// </summary>
		public decimal? standardProductRate { get; set; }

        /// <summary>
        /// 子商品可拆分成数量最小倍数
        /// </summary>
		public decimal? sepaProductRateStart { get; set; }

        /// <summary>
        /// 子商品可拆分成数量最大倍数
        /// </summary>
		public decimal? sepaProductRateEnd { get; set; }
    }
}
