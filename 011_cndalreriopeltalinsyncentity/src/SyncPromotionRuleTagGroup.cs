/*
 * A promotion rule tag group for a userId. Here createUserId is non-nullable and enable is a
 * short, whereas the tag uses an int.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionRuleTagGroup : Entity
  {
    public long uid { get; set; }

    public long userId { get; set; }

    public long createUserId { get; set; }

    public string name { get; set; }

    public short? groupType { get; set; }

    public short? orderIndex { get; set; }

    public short enable { get; set; }
  }
}
