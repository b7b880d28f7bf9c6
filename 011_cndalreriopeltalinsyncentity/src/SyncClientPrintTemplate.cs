/*
 * Holds one client print template: its type, size, name, JSON layout data, metadata,
 * system-default markers and thumbnail address, plus an enable flag and timestamps. Only uid
 * carries UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncClientPrintTemplate : Entity
    {
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long uid { get; set; }

        public long userId { get; set; }

        public short templateType { get; set; }

        public short templateSize { get; set; }

        public string name { get; set; }

        /// <summary>
        /// jsonData and metaData are kept as raw strings; this class neither parses nor validates
        /// them.
        /// </summary>
        public string jsonData { get; set; }

        public short enable { get; set; }

        public DateTime createDatetime { get; set; }

        public DateTime sysUpdateDatetime { get; set; }

        public string metaData { get; set; }

        /// <summary>
        /// isSystemDefault is a non-nullable short, while systemTemplateFlag is a separate string,
        /// and nothing here keeps the two in step.
        /// </summary>
        public short isSystemDefault { get; set; }

        public string systemTemplateFlag { get; set; }

        public string thumbnailUrl { get; set; }

        /// <summary>printType 1表示是小票打印模板 2表示标签打印模板</summary>
        public short? printType { get; set; }
    }
}
