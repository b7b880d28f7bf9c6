/*
 * One promotion rule tag for a userId, optionally tied to a group by the nullable groupUid, with a
 * name, an order index and an int enable value.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionRuleTag : Entity
  {
    public long uid { get; set; }

    public long userId { get; set; }

    public long? createUserId { get; set; }

    public long? groupUid { get; set; }

    public string name { get; set; }

    public short? orderIndex { get; set; }

    public int enable { get; set; }
  }
}
