namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// One store's stop on a delivery route. sortNumber orders the stops.
    /// </summary>
    public class SyncDeliveryRouteItem : Entity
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
        /// 门店Uid
        /// </summary>
        public long storeId { get; set; }

        /// <summary>
        /// 门店排序
        /// </summary>
        public long sortNumber { get; set; }
    }
}
