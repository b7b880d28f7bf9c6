/*
 * Holds one reward line of a marketing rule: the owning rule ids, a gift type, an optional gift
 * reference, a quantity and a nullable maxReward. No property carries UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSceneMarketingRewardRule : Entity
    {
        private long _uid;
        private long _ruleUserId;
        private long _ruleUid;
        private short _giftType;
        /// <summary>
        /// Both parts of the gift reference are nullable, so a reward can exist with no gift user
        /// id or uid set.
        /// </summary>
        private long? _giftUserId;
        private long? _giftUid;
        /// <summary>
        /// Non-nullable decimal, so an unset quantity reads as 0, not null.
        /// </summary>
        private decimal _giftQuantity;

        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public virtual long ruleUserId
        {
            get { return _ruleUserId; }
            set { _ruleUserId = value; }
        }
        public virtual long ruleUid
        {
            get { return _ruleUid; }
            set { _ruleUid = value; }
        }
        public virtual short giftType
        {
            get { return _giftType; }
            set { _giftType = value; }
        }
        public virtual long? giftUserId
        {
            get { return _giftUserId; }
            set { _giftUserId = value; }
        }
        public virtual long? giftUid
        {
            get { return _giftUid; }
            set { _giftUid = value; }
        }
        public virtual decimal giftQuantity
        {
            get { return _giftQuantity; }
            set { _giftQuantity = value; }
        }

        /// <summary>
        /// A non-virtual auto-property, unlike the rest of the class.
        /// </summary>
        public decimal? maxReward { get; set; }
    }
}
