/*
 * Serializable value object describing one applied discount activity: its name, type, use count,
 * original and discounted amounts, rule and privilege-card item identifiers, and a finance-offset
 * amount. It offers a shallow clone and a derived amount that reports the discount only while no
 * finance offset is recorded.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class DiscountAnalysis
    {
        private string activityName;
        private PosCheckout.cn.dalrerio.peltalin.checkout.vo.ActivityType activityType;
        /// <summary>
        /// Counters and amounts start at zero; the nullable identifiers stay null until assigned.
        /// </summary>
        private int usedTimes = 0;
        private decimal discountAmount = 0M;
        private decimal originalAmount = 0M;
        private int? ruleUserId;
        private long? ruleUid;
        private long? customerPrivilegeCardItemId;
        private decimal busiDiscountMoneyOfFinaOffset = 0M;

        public decimal BusiDiscountMoneyOfFinaOffset
        {
            get => this.busiDiscountMoneyOfFinaOffset;
            set => this.busiDiscountMoneyOfFinaOffset = value;
        }

        /// <summary>
        /// Amount and identifier fields are value types, so changing them on the clone leaves this
        /// instance unchanged.
        /// </summary>
        public virtual DiscountAnalysis Clone() => (DiscountAnalysis)this.MemberwiseClone();

        /// <summary>
        /// Reads the field, not the overridable DiscountAmount property. With an offset of 5 and a
        /// discount of 20 it returns 0, and with an offset of 0 it returns 20.
        /// </summary>
        public decimal BusiDiscountMoneyExceptFinaOffset => this.BusiDiscountMoneyOfFinaOffset != 0M ? 0M : this.discountAmount;

        public virtual decimal OriginalAmount
        {
            get => this.originalAmount;
            set => this.originalAmount = value;
        }

        public virtual decimal DiscountAmount
        {
            get => this.discountAmount;
            set => this.discountAmount = value;
        }

        /// <summary>
        /// Setters do no validation, so negative counts or amounts are stored as given.
        /// </summary>
        public virtual int UsedTimes
        {
            get => this.usedTimes;
            set => this.usedTimes = value;
        }

        public virtual long? RuleUid
        {
            get => this.ruleUid;
            set => this.ruleUid = value;
        }

        public virtual int? RuleUserId
        {
            get => this.ruleUserId;
            set => this.ruleUserId = value;
        }

        public virtual PosCheckout.cn.dalrerio.peltalin.checkout.vo.ActivityType ActivityType
        {
            get => this.activityType;
            set => this.activityType = value;
        }

        public virtual string ActivityName
        {
            get => this.activityName;
            set => this.activityName = value;
        }

        public virtual long? CustomerPrivilegeCardItemId
        {
            get => this.customerPrivilegeCardItemId;
            set => this.customerPrivilegeCardItemId = value;
        }
    }
}
