using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>连锁门店收货单</summary>
    public class SyncChainStoreReceiveSheet : Entity
    {
        // 收货单主键
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long uid { get; set; }

        //供应商用户ID
        public long supplierUserId { get; set; }

        //收货单编号
        public string orderNumber { get; set; }

        //叫货登记主键
        public long supplierProductRequestId { get; set; }

        //供应商库存流水ID
        public long supplierStockFlowId { get; set; }

        //叫货订单拆分单userID
        public long productRequestSplitUserId { get; set; }

        // 叫货单表主键
        public long productRequestSplitUid { get; set; }

        //收货人用户ID
        public long receiveUserId { get; set; }

        //订单入库库存流水ID
        public long? inStockFlowId { get; set; }

        //收获的出库库存流水ID
        public long? outStockFlowId { get; set; }

        // 收货单状态 0:新建 1:已确认
        public short status { get; set; }

        // 收货人确认时间
        public DateTime? confirmDatetime { get; set; }

        // 创建时间
        public DateTime createDatetime { get; set; }

        // 系统修改时间
        public DateTime sysUpdatedDatetime { get; set; }

        // 供应商订单编号
        public string supplierProductOrderNO { get; set; }

        // 叫货登记单编号
        public string productRequestOrderNO { get; set; }
    }
}
