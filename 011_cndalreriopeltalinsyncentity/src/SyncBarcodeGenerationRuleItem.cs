/*
 * Holds one numeric range of a barcode generation rule, linked through ruleUserId and ruleUid; the
 * class does not check that minValue is at most maxValue.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncBarcodeGenerationRuleItem : Entity
    {
        public long ruleUserId { get; set; }

        public long ruleUid { get; set; }

        public short generationType { get; set; }

        public long minValue { get; set; }

        public long maxValue { get; set; }

        public DateTime createDatetime { get; set; }

        public DateTime sysUpdateDatetime { get; set; }
    }
}
