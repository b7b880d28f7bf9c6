/*
 * Describes one customer tag: its uid (the UniqueField member), name, optional order index, the
 * uid of its group and the id of the user who created it. The tag is held under a userId.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerTag : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        private int? _orderIndex;
        public virtual int? orderIndex { get { return _orderIndex; } set { _orderIndex = value; } }

        /// <summary>
        /// groupUid and createdUserId are non-nullable, so a tag sent without them reads 0 in each.
        /// </summary>
        private long _groupUid;
        public virtual long groupUid { get { return _groupUid; } set { _groupUid = value; } }

        private int _createdUserId;
        public virtual int createdUserId { get { return _createdUserId; } set { _createdUserId = value; } }
    }
}
