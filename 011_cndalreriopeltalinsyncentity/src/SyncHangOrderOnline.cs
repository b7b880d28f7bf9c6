using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Online held order, identified by userId and uid together.
    /// </summary>
    public class SyncHangOrderOnline : Entity
    {


        public int id { get; set; }

        /// <summary>
        /// 是	用户UID
        /// </summary>
        [UniqueField]
        public long userId { get; set; }

        /// <summary>
        /// 是	订单目标UID
        /// </summary>
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 是	逗号连接的挂单Uid
        /// </summary>
        public string hangOrderUids { get; set; }

        /// <summary>
        /// 否	自助点餐的订单信息
        /// </summary>
        public string selfserviceOrderInfo { get; set; }

        /// <summary>
        /// 否	设备下行指令流水ID
        /// </summary>
        public long? syncUid { get; set; }

        /// <summary>
        /// 否	订单状态
        /// </summary>
        public short status { get; set; }
    }
}
