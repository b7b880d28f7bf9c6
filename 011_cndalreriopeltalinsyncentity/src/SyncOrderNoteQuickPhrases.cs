using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Order note shortcut, identified by userId and uid together.
    /// </summary>
    public class SyncOrderNoteQuickPhrases : Entity
    {
        /// <summary>
        /// 是	账号
        /// </summary>
        [UniqueField]
        public long userId { get; set; }
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 是	备注类型
        /// </summary>
        public int contentType { get; set; }

        /// <summary>
        /// 是	备注内容
        /// </summary>
        public string content { get; set; }

        /// <summary>
        /// 是	创建时间
        /// </summary>
        public DateTime createdDatetime { get; set; }
    }
}
