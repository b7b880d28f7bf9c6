/*
 * Records batch details for one stock flow item: the batch number, optional production and expiry
 * dates, a non-nullable stock change and an optional gift quantity.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockFlowItemBatch : Entity
  {
    public long syncId { get; set; }

    public long stockFlowId { get; set; }

    public long stockFlowItemId { get; set; }

    public long productUid { get; set; }

    public string batchNO { get; set; }

    public DateTime? productionDate { get; set; }

    public DateTime? expiryDate { get; set; }

    public decimal updateStock { get; set; }

    public decimal? giftQuantity { get; set; }
  }
}
