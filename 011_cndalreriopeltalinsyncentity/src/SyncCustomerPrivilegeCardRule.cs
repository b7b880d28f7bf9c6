using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 权益卡产品规则
	/// </summary>
    public class SyncCustomerPrivilegeCardRule : Entity
	{
        /// <summary>
        /// 商家编号
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        ///  数据唯一标识
        /// </summary>
        [UniqueField]
        public long uid { get; set; }

        /// <summary>
        /// 权益卡产品规则名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 使用有效期限制：固定时长，单位：天
        /// </summary>
        public int? avaliableDays { get; set; }

        /// <summary>
        /// 权益卡适用购买日期范围-开始
        /// </summary>
        public DateTime? sellStartTime { get; set; }

        /// <summary>
        /// 权益卡适用购买日期范围-结束
        /// </summary>
        public DateTime? sellEndTime { get; set; }

        /// <summary>
        /// 权益卡适用时段（时段范围-开始）
        /// </summary>
        public DateTime? avaliableBeginTime { get; set; }

        /// <summary>
        /// 权益卡适用时段（时段范围-结束）
        /// </summary>
        public DateTime? avaliableEndTime { get; set; }

        /// <summary>
        /// 权益卡出售价格
        /// </summary>
        public decimal sellPrice { get; set; }

        /// <summary>
        /// 权益卡产品规则启用状态
        /// </summary>
        public int enable { get; set; }

        /// <summary>
        /// 权益卡产品描述
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 可销售次数限制
        /// </summary>
        public int? sellPersonLimit { get; set; }

        /// <summary>
        /// 权益卡产品总发行量
        /// </summary>
        public int? maxQuantity { get; set; }

        /// <summary>
        /// 权益卡产品已销售量
        /// </summary>
        public int soldQuantity { get; set; }

        /// <summary>
        /// 权益卡产品有效期类型：过期时间，顺延时间
        /// </summary>
        public short avaliableType { get; set; }

        /// <summary>
        /// 卡生成后，激活后X天有效
        /// </summary>
        public int? avaliableAfterDays { get; set; }

        /// <summary>
        /// 可用支付方式
        /// </summary>
        public string paymethods { get; set; }

        /// <summary>
        /// 权益卡的外观展示图
        /// </summary>
        public string coverImg { get; set; }

        /// <summary>
        /// 特殊时间段排斥cron表达式
        /// </summary>
        public string cronExpression { get; set; }

        /// <summary>
        /// Text listing excluded dates, kept next to cronExpression.
        /// </summary>
        public string excludeDateTime { get; set; }

        /// <summary>
        /// 会员叠加规则
        /// </summary>
        public short? superimpose { get; set; }

        /// <summary>
        /// 购买后立即生效
        /// </summary>
        public short? activeAtBuyTime { get; set; }
	}
}
