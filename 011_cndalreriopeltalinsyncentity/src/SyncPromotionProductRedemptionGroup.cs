/*
 * Describes one redemption group of a promotion rule: the total amount required, the redemption
 * price, an optional product selection rule uid and a limit on times. It also carries flags for
 * whole multiples, a same-product limit and a require type. It sits under a userId, with uid as
 * the UniqueField member.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPromotionProductRedemptionGroup : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _promotionRuleUid;
        public virtual long promotionRuleUid { get { return _promotionRuleUid; } set { _promotionRuleUid = value; } }

        /// <summary>
        /// requireTotalAmount and redemptionPrice are non-nullable decimals, so they read as 0 when
        /// unset. isWholeMulti sits between them as a non-virtual auto-property.
        /// </summary>
        private decimal _requireTotalAmount;
        public virtual decimal requireTotalAmount { get { return _requireTotalAmount; } set { _requireTotalAmount = value; } }
        public int? isWholeMulti { get; set; }

        private decimal _redemptionPrice;
        public virtual decimal redemptionPrice { get { return _redemptionPrice; } set { _redemptionPrice = value; } }

        private long? _promotionProductSelectionRuleUid;
        public virtual long? promotionProductSelectionRuleUid { get { return _promotionProductSelectionRuleUid; } set { _promotionProductSelectionRuleUid = value; } }

        private int? _limitTimes;
        public virtual int? limitTimes { get { return _limitTimes; } set { _limitTimes = value; } }

        public short? limitSameProduct { get; set; }

        public int? requireType { get; set; }
    }
}
