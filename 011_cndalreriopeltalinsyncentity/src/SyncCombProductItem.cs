using System;
using cn.dalrerio.peltalin.sync.entity;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>组合商品明细模型</summary>
    public class SyncCombProductItem : Entity
    {
        /// <summary>用户Id</summary>
        public Int32? userId { get; set; }

        /// <summary> Uid</summary>
        [UniqueField]
        public long? uid { get; set; }
        /// <summary> 组合商品Id</summary>
        [ForeignKey("SyncProduct")]
        public virtual long? combProductUid { get; set; }

        /// <summary> 组合商品明细-商品ID</summary>
        public virtual long? combItemProductUid { get; set; }

        /// <summary> 组合商品明细-扣除库存</summary>
        public virtual decimal? combItemCostStock { get; set; }

        /// <summary> 扣费模式 ：0-按销量.1-按比值    </summary>
        public virtual Int32? deductType { get; set; }
    }
}
