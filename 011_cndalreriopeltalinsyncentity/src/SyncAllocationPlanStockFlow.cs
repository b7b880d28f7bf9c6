using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>拨货单流水关系表</summary>
    public class SyncAllocationPlanStockFlow : Entity
    {
        /// <summary>拨货单用户Id</summary>
        public long allocationPlanUserId { get; set; }

        /// <summary>拨货单Id</summary>
        public long allocationPlanUid { get; set; }

        /// <summary>库存流水Id</summary>
        public long stockFlowId { get; set; }

        /// <summary>叫货登记表Id</summary>
        public long productRequestId { get; set; }

        /// <summary>叫货订单拆分id（连锁门店对应的叫货拆分单）</summary>
        public long? productRequestSplitId { get; set; }

        /// <summary>创建时间</summary>
        public DateTime createdDatetime { get; set; }
    }
}
