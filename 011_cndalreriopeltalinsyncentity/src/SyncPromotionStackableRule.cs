/*
 * Names one stackable promotion rule for a userId, with an optional order index and creation and
 * sync times. Only uid is marked UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncPromotionStackableRule : Entity
  {
    public long userId { get; set; }

    [UniqueField]
    public long uid { get; set; }

    public string name { get; set; }

    public short? orderIndex { get; set; }

    public DateTime createdDatetime { get; set; }

    public DateTime sysUpdateTime { get; set; }
  }
}
