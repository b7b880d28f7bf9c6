/*
 * Join record that pairs a promotion rule with a promotion tag, each identified by its own userId
 * and uid pair.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionRuleTagMapping : Entity
    {
        public long promotionRuleUserId { get; set; }

        public long promotionRuleUid { get; set; }

        public long promotionTagUserId { get; set; }

        public long promotionTagUid { get; set; }
    }
}
