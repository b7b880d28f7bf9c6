using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 可拆分子商品
    /// </summary>
    public class SyncSeparableProductItem : Entity
    {
        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long separateUserId { get; set; }

        /// <summary>
        /// 母商品UID
        /// </summary>
		public long productUid { get; set; }

        /// <summary>
        /// 子商品UID
        /// </summary>
		public long subProductUid { get; set; }

        /// <summary>
        /// 是否计算子商品成本 1是 0否
        /// </summary>
		public short calcCost { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
		public DateTime createDatetime { get; set; }

        /// <summary>
        /// 系统更新时间
        /// </summary>
		public DateTime sysUpdateDatetime { get; set; }

        /// <summary>
        /// 所属单据UID
        /// </summary>
		public long separateUid { get; set; }
    }
}
