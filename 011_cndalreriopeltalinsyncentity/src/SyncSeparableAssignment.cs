namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 可拆分母商品分配
    /// </summary>
    public class SyncSeparableAssignment : Entity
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
        /// 分配账号用户
        /// </summary>
		public long assignUserId { get; set; }

        /// <summary>
        /// 单据编号
        /// </summary>
		public long separateUid { get; set; }
    }
}
