/*
 * Records one serial number moved by a stock flow item, with an operation type, an enabled code
 * and a creation time. The confirm and refuse times stay null until they are set.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockFlowItemSN : Entity
  {
    public long syncId { get; set; }

    public long stockFlowId { get; set; }

    public long stockFlowItemId { get; set; }

    public long userId { get; set; }

    public long productUid { get; set; }

    public string SN { get; set; }

    public short operateType { get; set; }

    public short enabled { get; set; }

    public DateTime createdDateTime { get; set; }

    public DateTime? confirmDateTime { get; set; }

    public DateTime? refuseDateTime { get; set; }
  }
}
