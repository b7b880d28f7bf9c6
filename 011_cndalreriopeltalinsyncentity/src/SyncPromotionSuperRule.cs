/*
 * Relates a promotion rule, given by promotionRuleUserId and promotionRuleUid, to a super
 * promotion type. Its level, super and include-all codes are shorts, and only uid carries
 * UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionSuperRule : Entity
  {
    public long userId { get; set; }

    [UniqueField]
    public long uid { get; set; }

    public string promotionType { get; set; }

    public long promotionRuleUserId { get; set; }

    public long promotionRuleUid { get; set; }

    public string superPromotionType { get; set; }

    public short levelType { get; set; }

    public short superType { get; set; }

    public short includeAll { get; set; }
  }
}
