/*
 * Holds localized text for one property of an entity. entityUid and entityPropertyCode pick the
 * target, a short localizationCode tags the entry, and localizationText holds the text, with
 * timestamps.
 */
using cn.dalrerio.peltalin.sync.mapping;
using ObneTo;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncUserLocalization : Entity
  {
    public long uid { get; set; }
    public long userId { get; set; }
    public long entityUid { get; set; }
    public int entityPropertyCode { get; set; }
    public short localizationCode { get; set; }
    public string localizationText { get; set; }
    public DateTime dateTime { get; set; }
    public DateTime sysUpdateTime { get; set; }
  }
}
