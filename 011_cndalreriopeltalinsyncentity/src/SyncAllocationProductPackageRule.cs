/*
 * Holds a decimal packingQuantity for one productUid under a userId, with create and update
 * timestamps and no logic.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>拨货商品规则表</summary>
    public class SyncAllocationProductPackageRule : Entity
    {
        public long userId  { get; set; }
        public long productUid  { get; set; }
        public decimal packingQuantity  { get; set; }
        public DateTime createDatetime  { get; set; }
        public DateTime sysUpdateDatetime  { get; set; }     
    }
}
