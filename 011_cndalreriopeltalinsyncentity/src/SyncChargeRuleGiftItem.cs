/*
 * Describes one gift attached to a charge rule (chargeRuleUid): gift amount and points, each with
 * a rate variant; an optional coupon, shopping card rule or pass product uid; and reward type,
 * times and cycle. userId, uid and chargeRuleUid are non-nullable longs. Every gift and reward
 * field is nullable, so a gift can carry only the parts that apply.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncChargeRuleGiftItem : Entity
    {
        /// <summary>
        /// giftAmountRate and giftPointRate are non-virtual auto-properties declared ahead of the
        /// wrapped members, so a derived class cannot override them.
        /// </summary>
        public decimal? giftAmountRate { get; set; }

        public decimal? giftPointRate { get; set; }

        /// <summary>
        /// userId is long here, whereas most other entities in this set use int for userId.
        /// </summary>
        private long _userId;
        public virtual long userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _chargeRuleUid;
        public virtual long chargeRuleUid { get { return _chargeRuleUid; } set { _chargeRuleUid = value; } }

        private decimal? _giftAmount;
        public virtual decimal? giftAmount { get { return _giftAmount; } set { _giftAmount = value; } }

        private decimal? _giftPoint;
        public virtual decimal? giftPoint { get { return _giftPoint; } set { _giftPoint = value; } }

        private long? _giftCouponUid;
        public virtual long? giftCouponUid { get { return _giftCouponUid; } set { _giftCouponUid = value; } }

        private int? _giftType;
        public virtual int? giftType { get { return _giftType; } set { _giftType = value; } }

        private int? _rewardType;
        public virtual int? rewardType { get { return _rewardType; } set { _rewardType = value; } }

        private int? _rewardTimes;
        public virtual int? rewardTimes { get { return _rewardTimes; } set { _rewardTimes = value; } }

        private int? _rewardCycle;
        public virtual int? rewardCycle { get { return _rewardCycle; } set { _rewardCycle = value; } }

        private long? _giftShoppingCardRuleUid;
        public virtual long? giftShoppingCardRuleUid { get { return _giftShoppingCardRuleUid; } set { _giftShoppingCardRuleUid = value; } }

        private long? _giftPassProductUid;
        public virtual long? giftPassProductUid { get { return _giftPassProductUid; } set { _giftPassProductUid = value; } }
    }
}
