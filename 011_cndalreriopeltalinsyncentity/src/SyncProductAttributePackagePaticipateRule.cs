using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 商品加料组参与规则
    /// </summary>
    public class SyncProductAttributePackagePaticipateRule:Entity
    {
        [UniqueField]
        public  long uid { get; set; }

        /// <summary>
        /// This is an int, although SyncProductBatchPrice holds userId as a long.
        /// </summary>
        public  int userId { get; set; }

        /// <summary>
        /// 商品加料组ID
        /// </summary>
        public long packageUid { get; set; }

        /// <summary>
        /// 促销规则类型
        /// 加料菜品计价、收费加料组优惠
        /// </summary>
        public  int promotionType { get; set; }

        /// <summary>
        /// 选择范围规则，1全部商品2限定范围3排除范围
        /// </summary>
        public  int includeType { get; set; }
    }
}
