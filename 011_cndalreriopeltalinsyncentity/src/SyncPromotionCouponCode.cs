namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 优惠券码
    /// </summary>
    public class SyncPromotionCouponCode : Entity
    {
        /// <summary>
        /// No member of this class carries UniqueField. It holds only this id and the code string.
        /// </summary>
        public long commissionUId { get; set; }

        /// <summary>
        /// 优惠券编码
        /// </summary>
        public string code { get; set; }
    }
}
