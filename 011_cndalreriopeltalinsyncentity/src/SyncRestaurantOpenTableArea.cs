/*
 * Links a table, given by tableUid, to the rule identified by ruleUserId and ruleUid.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncRestaurantOpenTableArea : Entity
  {
    public long ruleUserId { get; set; }

    public long ruleUid { get; set; }

    public long tableUid { get; set; }
  }
}
