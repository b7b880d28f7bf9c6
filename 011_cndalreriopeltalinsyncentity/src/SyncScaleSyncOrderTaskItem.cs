using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 电子秤同步订单任务项
    /// </summary>
    public class SyncScaleSyncOrderTaskItem : Entity
    {
        /// <summary>
        /// 订单所属者用户编号
        /// </summary>
        public long orderUserId { get; set; }

        /// <summary>
        /// 订单uid
        /// </summary>
        public long orderUid { get; set; }

        /// <summary>
        /// 商品uid
        /// </summary>
        public long productUid { get; set; }

        /// <summary>
        /// 要推送到电子秤的价格
        /// </summary>
        public decimal scalePrice { get; set; }

        /// <summary>
        /// 优惠价格
        /// </summary>
        public decimal? discountPrice { get; set; }

        /// <summary>
        /// 顾客价格
        /// </summary>
        public decimal? customerPrice { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime? productionDate { get; set; }

        /// <summary>
        /// 效期
        /// </summary>
        public DateTime? expiredDate { get; set; }
    }
}
