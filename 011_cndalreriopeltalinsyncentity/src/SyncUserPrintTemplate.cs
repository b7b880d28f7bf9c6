/*
 * Holds one stored print template with its type, title and JSON text, with uid the only property
 * tagged UniqueField. jsonData is kept as a raw string and is not parsed here.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserPrintTemplate : Entity
    {
        [UniqueField]
        public long uid { get; set; }
        public long userId { get; set; }
        public long printType { get; set; }
        public string title { get; set; }
        public string jsonData { get; set; }
        public DateTime createdDateTime { get; set; }
        public DateTime sysUpdateDatetime { get; set; }
    }
}
