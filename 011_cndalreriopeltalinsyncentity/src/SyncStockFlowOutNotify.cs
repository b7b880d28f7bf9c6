/*
 * Notice of outgoing stock for a company at a given time, with all of its items held in one
 * string.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockFlowOutNotify : Entity
  {
    public int Type { get; set; }

    public string company { get; set; }

    public DateTime dateTime { get; set; }

    public string items { get; set; }
  }
}
