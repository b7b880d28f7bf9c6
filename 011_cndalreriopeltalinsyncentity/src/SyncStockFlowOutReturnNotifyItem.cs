/*
 * One line of a return notice: product uid, name, barcode, and nullable original and updated
 * quantities.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncStockFlowOutReturnNotifyItem: Entity {
		public long? productUid {
			get;
			set;
		}

		public string productName {
			get;
			set;
		}

		public string barcode {
			get;
			set;
		}

		public decimal? originalQuantity { get; set; }
		public decimal? updateStock { get; set; }
	}
}
