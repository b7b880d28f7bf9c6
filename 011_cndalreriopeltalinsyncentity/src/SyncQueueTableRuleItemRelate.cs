using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 排队叫号规则大类餐桌关联
    /// </summary>
    public class SyncQueueTableRuleItemRelate : Entity
    {
        /// <summary>
        /// 餐桌项所属用户Id
        /// </summary>
        [UniqueField]
        public long itemUserId { get; set; }

        /// <summary>
        /// 餐桌项Id
        /// </summary>
        [UniqueField]
        public long itemUid { get; set; }

        /// <summary>
        /// 餐桌Id
        /// </summary>
        [UniqueField]
        public long tableUid { get; set; }
    }
}
