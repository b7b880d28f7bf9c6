/*
 * Holds a ticket tag group with a name, an optional order index, a group type and a required flag.
 * uid is the only property tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserTicketTagGroup : Entity
    {
        private long _uid;
        private string _name;
        private int? _orderIndex;
        private short _groupType;
        /// <summary>
        /// groupType and isRequired are non-nullable shorts, so both read 0 until set; only
        /// orderIndex can be null.
        /// </summary>
        private short _isRequired;

        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual int? orderIndex
        {
            get { return _orderIndex; }
            set { _orderIndex = value; }
        }

        public virtual short groupType
        {
            get { return _groupType; }
            set { _groupType = value; }
        }

        public virtual short isRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }

    }
}
