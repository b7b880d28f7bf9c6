/*
 * Holds one product line of an allocation plan, tied to its plan through allocationPlanUid. It
 * carries requested, allocated, gift and shortage quantities as decimals, along with the units
 * they are counted in. It is a plain Entity with auto-properties, so any conversion between unit,
 * auxiliary unit and base unit quantities happens outside it.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>拨货单单品明细表</summary>
    public class SyncAllocationPlanItem : Entity
    {
        /// <summary>用户Id</summary>
        public long userId { get; set; }

        /// <summary>拨货单Id</summary>
        public long allocationPlanUid { get; set; }

        /// <summary>商品Id</summary>
        public long productUid { get; set; }

        /// <summary>需求数量</summary>
        public decimal requestQuantity { get; set; }

        /// <summary>商品单位Id</summary>
        public long? productUnitUid { get; set; }

        /// <summary>拨货数量 (默认等于叫货数量)</summary>
        public decimal? allocationQuantity { get; set; }

        /// <summary>创建时间</summary>
        public DateTime createdDatetime { get; set; }

        /// <summary>系统修改时间</summary>
        public DateTime sysUpdateDatetime { get; set; }

        /// <summary>
        /// Nullable link; null when unset.
        /// </summary>
        public long? productRequestSplitItemId { get; set; }

        public decimal? originalRequestQuantity { get; set; }

        public long? originalRequestProductUnitUid { get; set; }
        public string stockPosition { get; set; }
        /// <summary>
        /// The auxiliary quantity and its unit are both optional and are stored independently of
        /// allocationQuantity.
        /// </summary>
        public decimal? allocationAuxiliaryQuantity { get; set; }
        public long? allocationAuxiliaryProductUnitUid { get; set; }
        public decimal? productUnitPrice { get; set; }
        /// <summary>出库操作人</summary>
        public long? outWarehouseUserId { get; set; }
        public decimal? requestGiftQuantity { get; set; }
        public decimal? allocationGiftQuantity { get; set; }

        /// <summary>
        /// The line status is short?, while the plan's own status is a non-nullable short.
        /// </summary>
        public short? status { get; set; }
        public int? allocationTimes { get; set; }
        public int? shortageState { get; set; }
        /// <summary>
        /// Two shortage figures are kept side by side, one plain and one in the base unit, and the
        /// class does not derive one from the other.
        /// </summary>
        public decimal? shortageQuantity { get; set; }
        public decimal? baseUnitShortageQuantity { get; set; }
    }
}
