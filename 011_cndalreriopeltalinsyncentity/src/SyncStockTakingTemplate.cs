/*
 * Defines a stock-taking template for a userId, with a name, an enable code, product ordering
 * text, timestamps and an optional profit-or-loss setting. userId and uid carry UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockTakingTemplate : Entity
  {
    public long id { get; set; }
    [UniqueField]
    public long userId { get; set; }
    [UniqueField]
    public long uid { get; set; }
    public string name { get; set; }
    public short enable { get; set; }
    public string productOrderBy { get; set; }
    public DateTime createdDatetime { get; set; }
    public DateTime sysUpdateDatetime { get; set; }
    public short? calProfitOrLoss { get; set; }
  }
}
