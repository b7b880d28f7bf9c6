/*
 * Ties a stock-taking template, given by templateUserId and templateUid, to one entity, with an
 * includeType code and an optional additional value.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockTakingTemplateRuleItem : Entity
  {
    public long templateUserId { get; set; }
    public long templateUid { get; set; }
    public string entityType { get; set; }
    public long entityKey { get; set; }
    public int includeType { get; set; }
    public short? additional { get; set; }
  }
}
