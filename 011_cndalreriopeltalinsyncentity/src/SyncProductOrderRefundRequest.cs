/*
 * Holds a refund request against a product order as non-virtual auto-properties with no
 * UniqueField tag. Both timestamps are non-nullable and read DateTime.MinValue until set.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrderRefundRequest : Entity
    {
        public int id { get; set; }
        public long uid { get; set; }
        public int productOrderId { get; set; }
        public int productOrderUserId { get; set; }
        public short state { get; set; }
        public string comment { get; set; }
        public DateTime createDateTime { get; set; }
        public DateTime updateDateTime { get; set; }
    }
}
