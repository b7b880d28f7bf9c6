/*
 * Links a product to an open-table rule, with an optional dish type. Four members carry
 * UniqueField. promotionRuleUid is one of them and is non-nullable, while promotionRuleUserId is
 * nullable and unmarked.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncRestaurantOpenTableProduct : Entity
  {
    [UniqueField]
    public long ruleUserId { get; set; }
    [UniqueField]
    public long ruleUid { get; set; }
    [UniqueField]
    public long productUid { get; set; }
    public short? dishType { get; set; }
    public long? promotionRuleUserId { get; set; }
    [UniqueField]
    public long promotionRuleUid { get; set; }
  }
}
