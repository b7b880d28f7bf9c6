/*
 * Item of a privilege card rule, keyed by cardRuleUserId and cardRuleUid and optionally pointing
 * at a target rule. Its validity is given in days or as a begin and end window, and it also holds
 * a price, discount settings, an entity type and key, and usage limits. All members are plain
 * auto-properties, and none is checked against another. Note that enable is a long here.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPrivilegeCardRuleItem : Entity
    {
        public int id { get; set; }


        public long cardRuleUserId { get; set; }

        public long cardRuleUid { get; set; }

        public long? targetRuleUserId { get; set; }


        public long? targetRuleUid { get; set; }

        /// <summary>
        /// 可用的业务名称(例如：商品名称、会员权益名称)
        /// </summary>
        public string targetRuleName { get; set; }

  
        public int type { get; set; }

    
        public long enable { get; set; }

        /// <summary>
        /// 会员权益的有效期 单位：天
        /// </summary>
        public int? avaliableDays { get; set; }


        /// <summary>
        /// avaliableDays and this window can both be set, and the class does not choose between
        /// them.
        /// </summary>
        public DateTime? avaliableBeginTime { get; set; }


        public DateTime? avaliableEndTime { get; set; }

        /// <summary>
        /// 会员权益的开卡价格
        /// </summary>
        public decimal? avaliablePrice { get; set; }


        public short? discountType { get; set; }


        public decimal? discountPrice { get; set; }


        public string entityType { get; set; }


        public long? entityKey { get; set; }

        /// <summary>
        /// 使用次数限制类型，可选类型： 0：不限制使用次数 1：设置使用次数 2：每天可使用一次 3：每月可使用一次
        /// </summary>
        public short? usageLimitType { get; set; }

        /// <summary>
        /// 使用次数限制次数
        /// </summary>
        public int? usageLimitTimes { get; set; }

        /// <summary>
        /// 会员权益，限定商品名称
        /// </summary>
        public long? promotionProductSelectionRuleUid { get; set; }
    }
}
