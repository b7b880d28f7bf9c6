namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Assigns a delivery route, identified by user id plus uid, to a terminal account.
    /// </summary>
    public class SyncDeliveryRouteAssignment : Entity
    {

        /// <summary>
        /// 门店配送路线UserId
        /// </summary>
        public long deliveryRouteUserId { get; set; }

        /// <summary>
        /// 门店配送路线Uid
        /// </summary>
        public long deliveryRouteUid { get; set; }

        /// <summary>
        /// 终端账号
        /// </summary>
        public long assignUserId { get; set; }
    }
}
