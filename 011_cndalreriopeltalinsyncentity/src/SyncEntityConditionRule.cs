/*
 * Condition set for one table: a name, a syncVersion, a business type and a list of field-value
 * condition items.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncEntityConditionRule
    {
        public string tableName { get; set; }
        public string syncVersion { get; set; }
        public int businessType { get; set; }
        public List<SyncEntityConditionRuleItem> condition { get; set; }
    }
}
