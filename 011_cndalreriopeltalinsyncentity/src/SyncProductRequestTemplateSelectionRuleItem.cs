/*
 * Ties a request template, given by productrequesttemplateUid, to one selected entity identified
 * by an entityType string plus an entityKey.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncProductRequestTemplateSelectionRuleItem : Entity
  {
    public long userId { get; set; }
    public long productrequesttemplateUid { get; set; }
    public string entityType { get; set; }
    public long entityKey { get; set; }
  }
}
