/*
 * Holds one row of allocation settings as a flat set of auto-properties on an Entity subclass,
 * with no logic of its own. The early switches are non-nullable shorts and read as 0 when unset.
 * The later ones are nullable, so null there is a separate state from 0.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>拨货基础设置表</summary>
    public class SyncAllocationParameter : Entity
    {
        /// <summary>
        /// userId and uid are plain longs, so an unset value reads as 0, not null.
        /// </summary>
        public long userId { get; set; }
        public long uid { get; set; }
        /// <summary>是否允许拨货时修改数量 下限为0</summary>
        public short changeAccount { get; set; }
        /// <summary>拨货单是否启用单品标签打印</summary>
        public short printProductLabel { get; set; }
        /// <summary>汇总打印是否合并打印</summary>
        public short splitStoreSumPrint { get; set; }
        /// <summary>拣货单状态改变 取消的拨货单从汇总打印删除</summary>
        public short pickFunc { get; set; }
        /// <summary>拨货完成</summary>
        public short finishedFront { get; set; }
        /// <summary>拨货打印标签显示库位编号</summary>
        public short  showStockPosition { get; set; }
        /// <summary>拨货界面是否开启分类搜索</summary>
        public short supportCategorySearch { get; set; }
        /// <summary>拨货界面是否开启标签搜索</summary>
        public short supportLabelSearch { get; set; }

        public short confirmAuxiliaryUnitQty { get; set; }
        public short autoRemovePeel { get; set; }
        public short weightSumPrintLabel { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public System.DateTime createDatetime { get; set; }
        public System.DateTime sysUpdateDatetime { get; set; }
        public short? productSortType { get; set; }
        /// <summary>
        /// The class does not relate the upper and lower values to each other, so any ordering
        /// between them is up to the code that sets them.
        /// </summary>
        public decimal? allocationUpperValue { get; set; }
        public decimal? allocationLowerValue { get; set; }
        public short? warnAutoAllocation { get; set; }
        public short? hadAllocationSortBehind { get; set; }
        public short? showProductStock { get; set; }
        public short? manualConfirmFinish { get; set; }
        public short? lackRationAutoBuildAllocationPlan { get; set; }

    }
}
