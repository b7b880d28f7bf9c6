/*
 * Has the same shape as the template rule item, plus an id and an optional productUnitUid. None of
 * its members carries a mapping attribute.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockTakingTemplateSelectionRuleItem : Entity
  {
    public long id { get; set; }
    public long templateUserId { get; set; }
    public long templateUid { get; set; }
    public string entityType { get; set; }
    public long entityKey { get; set; }
    public int includeType { get; set; }
    public short? additional { get; set; }
    public long? productUnitUid { get; set; }
  }
}
