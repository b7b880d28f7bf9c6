/*
 * Holds the header of a pad ordering rule: owner ids, an order type, an int template id, a log
 * path string and a creation time.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncClientPadOrdeRule : Entity
    {
        public long userId { get; set; }
        public long uid { get; set; }
        public short orderType { get; set; }
        public int templateId { get; set; }
        public string logPath { get; set; }
        public DateTime createDatetime { get; set; }
    }
}
