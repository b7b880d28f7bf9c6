/*
 * Describes one combo category for a userId, with a name, an enable value, an optional display
 * order and a client-hiding value. userId and uid carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionComboCategory : Entity
  {
    [UniqueField]
    public int userId { get; set; }
    [UniqueField]
    public long uid { get; set; }
    public string name { get; set; }
    public short enable { get; set; }
    public int? displayOrder { get; set; }
    public short? hideFromClient { get; set; }
  }
}
