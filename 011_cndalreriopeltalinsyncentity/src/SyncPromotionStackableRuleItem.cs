/*
 * Places one promotion rule, given by its userId and uid pair, into the stackable rule named by
 * stackableRuleUid, with an optional order index and timestamps.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionStackableRuleItem: Entity
  {
    public long userId { get; set; }
    
    public long stackableRuleUid { get; set; }
    
    public long promotionRuleUserId { get; set; }

    public long promotionRuleUid { get; set; }

    public int? orderIndex { get; set; }

    public DateTime createdDatetime { get; set; }

    public DateTime sysUpdateTime { get; set; }
  }
}
