/*
 * Holds one batch price for a product: a batch number, an optional price and optional production
 * and expiry dates.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品批次价
    /// </summary>
    public class SyncProductBatchPrice : Entity
    {
        public long userId { get; set; }

        [UniqueField]
        public long uid { get; set; }

        public long productUid { get; set; }

        public string batchNO { get; set; }

        /// <summary>
        /// This is nullable, so a batch can exist with no price.
        /// </summary>
        public decimal? batchPrice { get; set; }

        public DateTime? productionDate { get; set; }

        public DateTime? expiryDate { get; set; }

        public string remarks { get; set; }
    }
}
