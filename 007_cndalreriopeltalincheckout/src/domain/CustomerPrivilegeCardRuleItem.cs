/*
 * Describes one item of a card rule: the card rule it belongs to, the rule or entity it points to,
 * and its own validity, price, discount and usage-limit settings. All members are public
 * auto-properties with no logic. Most optional values are nullable, so null marks "not set" apart
 * from 0.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /**
	 * 卡面套餐规则项--开卡赠送项内容
	 *
	 */
    public class CustomerPrivilegeCardRuleItem
    {
        // 标识
        public int id { get; set; }

        // 会员卡套餐id
        public long cardRuleUserId { get; set; }

        /// <summary>
        /// Carries the card rule's uid beside cardRuleUserId; nothing here checks that the two
        /// refer to the same rule.
        /// </summary>
        public long cardRuleUid { get; set; }

        // 权益项指向的规则id
        public long? targetRuleUserId { get; set; }

        // 权益项指向的规则uid
        public long? targetRuleUid { get; set; }

        // 权益项指向的规则名称<非数据表字段>
        public string targetRuleName { get; set; }

        // 权益类型
        public int type { get; set; }

        // 启用标识
        public long enable { get; set; }

        // 礼包权益开卡时有效天数
        public int? avaliableDays { get; set; }

        // 礼包权益开卡时有效期起开时间
        public DateTime? avaliableBeginTime { get; set; }

        /// 礼包权益开卡时有效期截止时间
        public DateTime? avaliableEndTime { get; set; }

        // 权益项次数可使用的最大价值
        public decimal? avaliablePrice { get; set; }

        /// 折扣类型 0 不折扣 1 直接指定售价 2 折扣率 3 指定折扣差额
        public short? discountType { get; set; }

        /// 折扣价格
        public decimal? discountPrice { get; set; }

        // 礼包关联的实体类型
        public string entityType { get; set; }

        // 礼包关联的实体id
        public long? entityKey { get; set; }

        /// 使用限次类型 1 不限次 2 每月限次 3 每日限次
        public short? usageLimitType { get; set; }

        // 使用限次次数
        public int? usageLimitTimes { get; set; }

        // 关联的优惠商品范围规则UID
        public long? promotionProductSelectionRuleUid { get; set; }

    }
}
