/*
 * Ties a shopping card rule (shoppingCardRuleUid) to a category (categoryUid), with its own uid as
 * the UniqueField member. The owner field is named shoppingCardRuleUserId rather than userId. All
 * members are non-nullable longs that read 0 when unset.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncShoppingCardBasis : Entity
    {
        private long _shoppingCardRuleUserId;
        public virtual long shoppingCardRuleUserId { get { return _shoppingCardRuleUserId; } set { _shoppingCardRuleUserId = value; } }

        private long _uid;
        [UniqueField()]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _shoppingCardRuleUid;
        public virtual long shoppingCardRuleUid { get { return _shoppingCardRuleUid; } set { _shoppingCardRuleUid = value; } }

        private long _categoryUid;
        public virtual long categoryUid { get { return _categoryUid; } set { _categoryUid = value; } }
    }
}
