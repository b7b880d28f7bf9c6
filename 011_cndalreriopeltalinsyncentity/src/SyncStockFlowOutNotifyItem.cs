/*
 * One line of an outgoing-stock notice: product uid, name, barcode, three attribute strings, and
 * nullable original and updated quantities.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
  public class SyncStockFlowOutNotifyItem : Entity
  {
    public long? productUid { get; set; }

    public string productName { get; set; }

    public string barcode { get; set; }

    public string attribute1 { get; set; }

    public string attribute2 { get; set; }

    public string attribute6 { get; set; }

    public decimal? originalQuantity { get; set; }

    public decimal? updateStock {get; set;}
  }
}
