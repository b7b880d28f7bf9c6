/*
 * Maps one cashier to one area for a userId, with creation and update timestamps and no member
 * tagged UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>收银员所在的区域和商户之间的映射关系</summary>
    public class SyncCashierAreaMapping : Entity
    {
        public long userId { get; set; }
        public long cashierUid { get; set; }
        public long areaUid { get; set; }
        public DateTime sysCreateTime { get; set; }
        public DateTime sysUpdateTime { get; set; }
    }
}
