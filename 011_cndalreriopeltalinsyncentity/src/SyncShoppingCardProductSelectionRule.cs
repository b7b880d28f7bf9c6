/*
 * Attaches a product selection rule to a shopping card rule, with isIncludeAll stored as an int.
 * uid and userId carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncShoppingCardProductSelectionRule : Entity
  {
    [UniqueField]
    public long uid { get; set; }
    [UniqueField]
    public long userId { get; set; }
    public long shoppingCardRuleUid { get; set; }
    public int isIncludeAll { get; set; }
  }
}
