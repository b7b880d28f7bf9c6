using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>电订订单与物流单的绑定记录表</summary>
    public class SyncCainiaoOrderLogisticsPub : Entity
    {
        /// <summary>订单号</summary>
        public string orderNo { get; set; }
        /// <summary>物流单编号</summary>
        public long logisticsUid { get; set; }
        /// <summary>绑定状态 0：解绑/失效 1：绑定/生效</summary>
        public Int32 state { get; set; }

    }
}
