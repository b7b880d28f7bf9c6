/*
 * Links one product to an appointment plan through planUserId and planUid, with an optional int
 * bookable quantity where null is distinct from 0.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>预约方案商品表</summary>
    public class SyncAppointmentPlanProduct : Entity
    {
        public long planUserId { get; set; }
        public long planUid { get; set; }
        public long productUid { get; set; }

        /// <summary>可预约数量</summary>
        public int? quantity { get; set; }
    }
}
