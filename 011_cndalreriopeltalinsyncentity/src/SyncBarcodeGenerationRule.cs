/*
 * Holds the header of a barcode generation rule: owner, uid, enable flag and two timestamps, with
 * no logic.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncBarcodeGenerationRule : Entity
    {
        public long userId { get; set; }
        public long uid { get; set; }
        public short enable { get; set; }
        public DateTime createDateTime { get; set; }
        public DateTime sysUpdateTime { get; set; }
    }
}
