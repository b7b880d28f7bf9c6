/*
 * One open-table rule for a userId, with open-table type, rule type and enable codes held as
 * shorts, plus a creation time. userId and uid carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncRestaurantOpenTableRule : Entity
  {
    [UniqueField]
    public long userId { get; set; }
    [UniqueField]
    public long uid { get; set; }
    public short openTableType { get; set; }
    public short ruleType { get; set; }
    public short enable { get; set; }
    public DateTime createdDateTime { get; set; }
  }
}
