/*
 * One traceability code for a product, with a state of 0 unknown, 1 stock-in or 2 stock-out.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品溯源码
    /// </summary>
    public class SyncProductTraceabilityCode : Entity
    {
		/// <summary>
		/// No property here is tagged UniqueField.
		/// </summary>
		public long id { get; set; }

		public long userId { get; set; }

		public long productUid { get; set; }

		public string code { get; set; }

        /// <summary>
        /// 0未知1入库2出库
        /// </summary>
		public short state { get; set; }

		public DateTime createDateTime { get; set; }
		
        
		public DateTime sysUpdateTime { get; set; }
    }
}
