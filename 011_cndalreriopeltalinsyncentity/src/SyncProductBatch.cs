/*
 * Holds a product batch record built entirely from auto-properties on an Entity subclass, with uid
 * marked [UniqueField] and a separate long id.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncProductBatch : Entity
	{
		[UniqueField]
		public long uid { get; set; }

		public long id { get; set; }

		public long productUid { get; set; }

		public long? supplierUid { get; set; }

		/// <summary>
		/// stock is non-nullable and defaults to 0, while currentStock and bookStock are nullable
		/// and stay null when unset.
		/// </summary>
		public decimal stock { get; set; }

		public string batchNO { get; set; }

		public DateTime? productionDate { get; set; }

		public DateTime? expiryDate { get; set; }

		public string remarks { get; set; }

		public DateTime datetime { get; set; }

		public decimal? currentStock { get; set; }

		public int addType { get; set; }

		public int enabled { get; set; }

		public decimal? bookStock { get; set; }

		public decimal? buyPrice { get; set; }

		public long? areaUid { get; set; }
	}
}
