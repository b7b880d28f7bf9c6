/*
 * Records one shopping-card charge on a product order, linked by orderNo and productOrderId. Only
 * usedTime is nullable, so unset numbers default to zero.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductOrderShoppingCard : Entity
    {
        public Int64 id { get; set; }
        public Int64 userId { get; set; }
        public String orderNo { get; set; }
        public Int64 shoppingcardUid { get; set; }
        public Decimal amount { get; set; }
        public Decimal afterPayBalance { get; set; }
        public DateTime? usedTime { get; set; }
        public Int16 state { get; set; }
        public String comment { get; set; }
        public Int64 productOrderId { get; set; }

    }
}
