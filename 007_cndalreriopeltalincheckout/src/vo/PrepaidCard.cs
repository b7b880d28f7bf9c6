/*
 * Holds the state of one prepaid card as plain get/set properties: two long identifiers, four
 * nullable decimal amounts and a linked PrepaidCardRule, with Clone producing a shallow copy. No
 * property validates or derives another, so callers must keep the amounts consistent themselves.
 */
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class PrepaidCard
    {
        private long uid;

        virtual public long Uid
        {
            get
            {
                return uid;
            }
            set
            {
                this.uid = value;
            }
        }

        private long ruleUid;

        virtual public long RuleUid
        {
            get
            {
                return ruleUid;
            }
            set
            {
                this.ruleUid = value;
            }
        }

        /// <summary>
        /// Nullable, so an unset balance reads as null rather than zero, and callers must handle
        /// both.
        /// </summary>
        private decimal? balance;

        virtual public decimal? Balance
        {
            get
            {
                return balance;
            }
            set
            {
                this.balance = value;
            }
        }

        private decimal? useAmount;

        virtual public decimal? UseAmount
        {
            get
            {
                return useAmount;
            }
            set
            {
                this.useAmount = value;
            }
        }

        /// <summary>
        /// Object reference held alongside RuleUid; the setters never check that the two agree.
        /// </summary>
        private PrepaidCardRule prepaidCardRule;

        virtual public PrepaidCardRule PrepaidCardRule
        {
            get
            {
                return prepaidCardRule;
            }
            set
            {
                this.prepaidCardRule = value;
            }
        }

        private decimal? canUseAmount;

        virtual public decimal? CanUseAmount
        {
            get
            {
                return canUseAmount;
            }
            set
            {
                this.canUseAmount = value;
            }
        }

        private decimal? realUseAmount;

        virtual public decimal? RealUseAmount
        {
            get
            {
                return realUseAmount;
            }
            set
            {
                this.realUseAmount = value;
            }
        }

        /// <summary>
        /// MemberwiseClone copies the numeric fields but keeps the same PrepaidCardRule instance,
        /// so changes made to that rule through the copy also show on the original.
        /// </summary>
        public PrepaidCard Clone()
        {
            return (PrepaidCard)this.MemberwiseClone();
        }
    }
}
