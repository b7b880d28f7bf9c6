/*
 * Holds one entry of a pad ordering rule, linked through ruleUserId and ruleUid. It names an
 * entity by type, user id and key, with a cover flag, a path and an optional order index.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncClientPadOrdeRuleItem : Entity
    {
        public long ruleUserId { get; set; }

        public long ruleUid { get; set; }

        public short entityType { get; set; }

        public long entityUserId { get; set; }

        public long entityKey { get; set; }

        public short isCover { get; set; }

        public string path { get; set; }

        public int? orderIndex { get; set; }
    }
}
