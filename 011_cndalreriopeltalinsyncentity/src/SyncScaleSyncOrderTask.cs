using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 电子秤同步订单任务
    /// </summary>
    public class SyncScaleSyncOrderTask : Entity
    {
        /// <summary>
        /// 所属者用户编号
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 任务uid
        /// </summary>
        public long uid { get; set; }

        /// <summary>
        /// 要同步的订单号
        /// </summary>
        public string orderNumber { get; set; }

        /// <summary>
        ///要同步的订单业务id
        /// </summary>
        public long syncOrderUid { get; set; }

        /// <summary>
        /// 电子秤规则uid
        /// </summary>
        public long ruleUid { get; set; }

        /// <summary>
        /// 操作类型,固定1同步订单
        /// </summary>
        public short operateType { get; set; }

        /// <summary>
        /// 价格类型1顾客价格2优惠价格3批次价格
        /// </summary>
        public short priceType { get; set; }

        /// <summary>
        /// 预计要同步的商品数
        /// </summary>
        public int productNum { get; set; }

        /// <summary>
        /// 实际完成的商品数
        /// </summary>
        public int? finishedProductNum { get; set; }

        /// <summary>
        /// 任务状态0待处理10处理中20失败30未绑定秤40成功50跳过60套餐嵌包设备不支持100处理中
        /// </summary>
        public short status { get; set; }

        /// <summary>
        /// 处理备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 计划时间
        /// </summary>
        public DateTime scheduleDatetime { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? finishedDatetime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createDatetime { get; set; }

        /// <summary>
        ///促销规则id
        /// </summary>
        public long? promotionRuleUserId { get; set; }

        /// <summary>
        ///促销规则id
        /// </summary>
        public long? promotionRuleUid { get; set; }

        /// <summary>
        /// 优惠开始时间
        /// </summary>
        public DateTime? promotionStartDatetime { get; set; }

        /// <summary>
        /// 优惠结束时间
        /// </summary>
        public DateTime? promotionEndDatetime { get; set; }
    }
}
