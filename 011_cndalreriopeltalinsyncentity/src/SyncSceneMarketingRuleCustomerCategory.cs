/*
 * Links a marketing rule, given by ruleUserId and ruleUid, to a customer category, given by
 * customerUserId and customerCategoryUid, under its own uid. No property is tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSceneMarketingRuleCustomerCategory : Entity
    {
        /// <summary>
        /// Every id here is a non-nullable long, so an unset reference reads as 0 and cannot be
        /// told apart from an explicit 0.
        /// </summary>
        private long _uid;
        private long _ruleUserId;
        private long _ruleUid;
        private long _customerUserId;
        private long _customerCategoryUid;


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
        public virtual long customerUserId
        {
            get { return _customerUserId; }
            set { _customerUserId = value; }
        }
        public virtual long customerCategoryUid
        {
            get { return _customerCategoryUid; }
            set { _customerCategoryUid = value; }
        }
    }
}
