/*
 * Links a product to a supplier for a userId, with optional buy prices and a default value. Four
 * members carry UniqueField: userId, productUid, supplierUid and sourceType. productUid also names
 * SyncProduct as its ForeignKey.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncProductSupplierRange : Entity
  {
    [UniqueField]
    public long userId { get; set; }

    [UniqueField, ForeignKey("SyncProduct")]
    public long productUid { get; set; }

    [UniqueField]
    public long supplierUid { get; set; }

    [UniqueField]
    public int sourceType { get; set; }

    public decimal? lastBuyPrice { get; set; }

    public decimal? buyPrice { get; set; }

    public short? isDefault { get; set; }

    public DateTime? buyPriceLastUpdateTime { get; set; }
  }
}
