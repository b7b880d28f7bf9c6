using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 队列推屏排期
    /// </summary>
    public class SyncQueueScreenTemplateSchedule : Entity
    {
        /// <summary>
        /// No unique field is marked, so matching during sync rests on other code.
        /// </summary>
        public long userId { get; set; }

        /// <summary>
        /// 数据唯一标识
        /// </summary>
        public long uid { get; set; }

        /// <summary>
        /// 队列推屏模板id
        /// </summary>
        public long templateUid { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 排期账户
        /// </summary>
        public int createUserId { get; set; }

        /// <summary>
        /// 排期任务状态
        /// </summary>
        public short state { get; set; }

        /// <summary>
        /// 排期任务类型，0无特殊1设置队列推屏模板2取消队列推屏模板
        /// </summary>
        public short scheduleType { get; set; }

        /// <summary>
        /// 计划时间
        /// </summary>
        public DateTime? scheduleDatetime { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? finishDatetime { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 系统创建时间
        /// </summary>
        public DateTime sysCreateTime { get; set; }

        /// <summary>
        /// 系统更新时间
        /// </summary>
        public DateTime? sysUpdateTime { get; set; }
    }
}
