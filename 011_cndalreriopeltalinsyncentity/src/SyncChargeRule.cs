/*
 * Describes one account's recharge and reward rule as a plain data record. A rule is identified by
 * uid, the only member marked UniqueField, and is typed by ruleType. Its other members hold the
 * thresholds, gifts, validity dates, limits and display text. Several members pair a type code
 * with the uid of the thing granted (chargeType with chargeShoppingCardRuleUid, giftType with
 * giftShoppingCardRuleUid). Amounts come in fixed and rate forms side by side (requireAmount and
 * requireAmountRate, giftAmount and giftAmountRate, giftPoint and giftPointRate). No member checks
 * or enforces these pairings; every setter stores exactly what it is given.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncChargeRule : Entity
    {

        /// <summary>
        /// Declared long, unlike every other userId in this document, which is int or int?.
        /// </summary>
        private long _userId;
        /// 
        /// 账户编号
        /// 
        public virtual long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Non-nullable long, so every rule that never had uid set carries the same value, 0.
        /// </summary>
        private long _uid;
        /// 
        /// 规则唯一标识
        /// 
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Non-nullable, so 0 is the only way to express "no group" here; null is not available.
        /// </summary>
        private long _customerCategoryUid;
        /// 
        /// 客户分类编号（仅规则类型为指定客户组发券请指定此标志，其他情形填0）
        /// 
        public virtual long customerCategoryUid
        {
            get { return _customerCategoryUid; }
            set { _customerCategoryUid = value; }
        }

        /// <summary>
        /// Nullable, so an unset threshold (null) stays distinct from a threshold of 0.
        /// </summary>
        private decimal? _requireAmount;
        /// 
        /// 充值要求消费金额
        /// 
        public virtual decimal? requireAmount
        {
            get { return _requireAmount; }
            set { _requireAmount = value; }
        }

        private int? _chargeType;
        /// 
        /// 充值类型（0:充余额1:充次卡）
        /// 
        public virtual int? chargeType
        {
            get { return _chargeType; }
            set { _chargeType = value; }
        }

        /// <summary>
        /// Stored independently of chargeType: setting one never changes or clears the other.
        /// </summary>
        private long? _chargeShoppingCardRuleUid;
        /// 
        /// 充值的次卡类型，当chargeType字段值为1时充值次卡，需要指定
        /// 
        public virtual long? chargeShoppingCardRuleUid
        {
            get { return _chargeShoppingCardRuleUid; }
            set { _chargeShoppingCardRuleUid = value; }
        }

        private decimal? _giftAmount;
        /// 
        /// 赠送金额
        /// 
        public virtual decimal? giftAmount
        {
            get { return _giftAmount; }
            set { _giftAmount = value; }
        }

        private int? _giftType;
        /// 
        /// 赠送类型，0：赠送余额；3：赠送次卡
        /// 
        public virtual int? giftType
        {
            get { return _giftType; }
            set { _giftType = value; }
        }

        /// <summary>
        /// Like chargeShoppingCardRuleUid, this is set independently of giftType, and neither
        /// setter touches the other.
        /// </summary>
        private long? _giftShoppingCardRuleUid;
        /// 
        /// 赠送的次卡类型，当giftType字段值为3时赠送次卡，需要指定
        /// 
        public virtual long? giftShoppingCardRuleUid
        {
            get { return _giftShoppingCardRuleUid; }
            set { _giftShoppingCardRuleUid = value; }
        }

        /// <summary>
        /// startDate and expiredDate are both optional. Nothing here checks their order, so
        /// expiredDate may hold a date earlier than startDate.
        /// </summary>
        private DateTime? _startDate;
        /// 
        /// 规则有效开始日期
        /// 
        public virtual DateTime? startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private DateTime? _expiredDate;
        /// 
        /// 规则有效截止日期
        /// 
        public virtual DateTime? expiredDate
        {
            get { return _expiredDate; }
            set { _expiredDate = value; }
        }

        /// <summary>
        /// A nullable int flag rather than a bool, so null, 0 and any other integer can all be
        /// stored.
        /// </summary>
        private int? _enable;
        /// 
        /// 是否启用
        /// 
        public virtual int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// rewardType, rewardTimes and rewardCycle are plain nullable values. Nothing in this class
        /// derives dates or counts from them.
        /// </summary>
        private int? _rewardType;
        /// 
        /// 0:一次性奖励1:周期性奖励
        /// 
        public virtual int? rewardType
        {
            get { return _rewardType; }
            set { _rewardType = value; }
        }

        private int? _rewardTimes;
        /// 
        /// 奖励次数
        /// 
        public virtual int? rewardTimes
        {
            get { return _rewardTimes; }
            set { _rewardTimes = value; }
        }

        private int? _rewardCycle;
        /// 
        /// 按天计的奖励周期
        /// 
        public virtual int? rewardCycle
        {
            get { return _rewardCycle; }
            set { _rewardCycle = value; }
        }

        /// <summary>
        /// Points are decimal, so fractional point amounts can be represented.
        /// </summary>
        private decimal? _giftPoint;
        /// 
        /// 赠送顾客积分个数
        /// 
        public virtual decimal? giftPoint
        {
            get { return _giftPoint; }
            set { _giftPoint = value; }
        }

        /// <summary>
        /// Each gift target (coupon, pass product, customer level upgrade) is held as a separate
        /// nullable uid. A rule may have any combination of them set, and nothing here limits it to
        /// one.
        /// </summary>
        private long? _giftCouponUid;
        /// 
        /// 赠送优惠券uid
        /// 
        public virtual long? giftCouponUid
        {
            get { return _giftCouponUid; }
            set { _giftCouponUid = value; }
        }

        private long? _giftPassProductUid;
        /// 
        /// 赠送计次卡
        /// 
        public virtual long? giftPassProductUid
        {
            get { return _giftPassProductUid; }
            set { _giftPassProductUid = value; }
        }

        private long? _upgradeCustomerCategoryUid;
        /// 
        /// 升级的顾客级别uid
        /// 
        public virtual long? upgradeCustomerCategoryUid
        {
            get { return _upgradeCustomerCategoryUid; }
            set { _upgradeCustomerCategoryUid = value; }
        }

        private int? _ruleUseTimesForOneCustomer;
        /// 
        /// 单个顾客可用该规则次数
        /// 
        public virtual int? ruleUseTimesForOneCustomer
        {
            get { return _ruleUseTimesForOneCustomer; }
            set { _ruleUseTimesForOneCustomer = value; }
        }

        private int? _showInRShop;
        /// 
        /// 是否在顾客端显示此规则
        /// 
        public virtual int? showInRShop
        {
            get { return _showInRShop; }
            set { _showInRShop = value; }
        }

        /// <summary>
        /// sourceFrom has no doc comment. It and every member below are auto-properties and, unlike
        /// those above, are not virtual. That includes cronExpression, which is kept as text and is
        /// not parsed or validated here.
        /// </summary>
        public string sourceFrom { get; set; }
        /// 
        /// 定时表达式
        /// 
        public string cronExpression { get; set; }
        /// 
        /// 充值周期次数
        /// 
        public int? chargeLimitInPeriod { get; set; }
        /// 
        /// 是否强制升级会员级别
        /// 
        public int? forceUpgradeCustomerCategory { get; set; }
        /// 
        /// 规则名称
        /// 
        public string ruleName { get; set; }
        /// 
        /// 允许自定义赠送金额，赠送积分
        /// 
        public short? allowCustomGiftValue { get; set; }
        /// 
        /// 三方规则图片
        /// 
        public string imageUrl { get; set; }
        /// 
        /// 三方规则内容
        /// 
        public string ruleContent { get; set; }




        /// 
        /// 按比例充值金额
        /// 
        public decimal? requireAmountRate { get; set; }
        /// 
        /// 规则类型0：充值有赠送（现金或次卡）   
        /// 1：充值有赠送（积分），（快捷充值选项）   
        /// 2：充值有赠送（现金，按比例）（快捷充值选项）   
        /// 3：充值有赠送（自定义充值金额）（快捷充值选项）     
        /// 4：消费满额赠送（储值赠送）   
        /// 5：消费满额赠送（积分赠送）   
        /// 6：消费满额赠送（优惠券赠送）   
        /// 7：指定客户组赠送（消费满额）   
        /// 8：生日赠送   
        /// 9：会员级别升级赠送   
        /// 10:次卡规则消费金额赠送  
        /// 
        public int? ruleType { get; set; }
        /// 
        /// 按比例赠送金额
        /// 
        public decimal? giftAmountRate { get; set; }
        /// 
        /// 按比例赠送积分
        /// 
        public decimal? giftPointRate { get; set; }
        /// 
        /// 使用限制类型（0：不限，1：年，2：月）
        /// 
        public int? usageLimitType { get; set; }
        /// 
        /// 使用限制，持续时间
        /// 
        public int? usageLimitDuration { get; set; }
        /// 
        /// 使用限制，需要充值金额
        /// 
        public decimal? usageLimitRequireAmount { get; set; }
        /// 
        /// 使用限制条件，赠送金额
        /// 
        public decimal? usageLimitGiftAmount { get; set; }

    }
}
