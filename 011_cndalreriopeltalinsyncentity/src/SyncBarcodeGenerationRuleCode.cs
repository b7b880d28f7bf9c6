/*
 * Holds one code of a barcode generation rule, linked through ruleUserId and ruleUid, pairing a
 * generation type and type uid with a code string and timestamps.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncBarcodeGenerationRuleCode : Entity
    {
        public long ruleUserId { get; set; }

        public long ruleUid { get; set; }

        public short generationType { get; set; }

        public long typeUid { get; set; }

        public string generationCode { get; set; }

        public DateTime createDateTime { get; set; }

        public DateTime sysUpdateTime { get; set; }
    }
}
