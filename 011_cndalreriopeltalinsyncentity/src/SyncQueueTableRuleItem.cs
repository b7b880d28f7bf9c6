using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 排队叫号规则大类
    /// </summary>
    public class SyncQueueTableRuleItem : Entity
    {
        /// <summary>
        /// 所属用户Id
        /// </summary>
        public  long ruleUserId { get; set; }

        /// <summary>
        /// 规则Id
        /// </summary>
        public  long ruleUid { get; set; }

        /// <summary>
        /// 餐桌项Id
        /// </summary>
        public  long uid { get; set; }

        /// <summary>
        /// 所属区域
        /// </summary>
        public  String itemName { get; set; }

        /// <summary>
        /// 餐桌人数限制最小值
        /// </summary>
        public  int? minPeopleNumber { get; set; }

        /// <summary>
        /// 餐桌人数限制最大值
        /// </summary>
        public  int? maxPeopleNumber { get; set; }

        /// <summary>
        /// 餐桌号前缀
        /// </summary>
        public  String tablePrefix { get; set; }

        /// <summary>
        /// 就餐等待时间
        /// </summary>
        public  int? tableWaitingTime { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public  DateTime datetime { get; set; }
    }
}
