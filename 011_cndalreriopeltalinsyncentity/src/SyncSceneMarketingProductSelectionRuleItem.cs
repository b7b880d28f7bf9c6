/*
 * Holds one item of a product selection rule: the owning rule's user id and uid, a referenced
 * entity given as a type string and a long key, and an include type code. uid is the only property
 * tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSceneMarketingProductSelectionRuleItem : Entity
    {
        private long _uid;
        private long _ruleUserId;
        private long _ruleUid;
        private string _entityType;
        /// <summary>
        /// entityKey is a long whatever entityType says; nothing here checks that the two fit
        /// together.
        /// </summary>
        private long _entityKey;
        private int _includeType;


        [UniqueField]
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
        public virtual string entityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }
        public virtual long entityKey
        {
            get { return _entityKey; }
            set { _entityKey = value; }
        }
        public virtual int includeType
        {
            get { return _includeType; }
            set { _includeType = value; }
        }
    }
}
