/*
 * One entry of a product selection rule: an entity given by entityType text and an entityKey
 * number, with an includeType code. uid and userId are marked UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncShoppingCardProductSelectionRuleItem : Entity
  {
    [UniqueField]
    public long uid { get; set; }
    [UniqueField]
    public long userId { get; set; }
    public long productSelectionRuleUid { get; set; }
    public string entityType { get; set; }
    public long entityKey { get; set; }
    public int includeType { get; set; }
  }
}
