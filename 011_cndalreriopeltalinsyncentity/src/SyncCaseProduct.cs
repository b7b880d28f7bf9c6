using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 套餐商品属性，包括套餐商品默认加价，扣减
    /// </summary>
    public class SyncCaseProduct: Entity
    {
        /// <summary>
        /// userId is int here, unlike the long used in most entities.
        /// </summary>
        public Int32  userId { get; set; }
        /// <summary>
        /// No unique field is declared on this class.
        /// </summary>
        public long  uid { get; set; }
        /// <summary>堂食加价/口味加价 ,当 case_price_type = 1.和2</summary>
        public decimal? buyPriceForLocalOrder { get; set; }
        /// <summary>自取加价 当 case_price_type = 1.和2</summary>
        public decimal? buyPriceForPickedUp { get; set; }
        /// <summary>带走加价 当 case_price_type = 1.和2</summary>
        public decimal? buyPriceForTakeAway { get; set; }
        /// <summary>多规格组合模式 0-旧模式 1-新模式</summary>
        public short? isMultipleCaseItemMode { get;set; }
    }
}
