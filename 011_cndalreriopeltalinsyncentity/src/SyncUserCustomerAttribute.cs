/*
 * Holds one customer attribute definition for a user: a key, a value and short flag codes for
 * required, editable and group type. uid is the only property tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserCustomerAttribute : Entity
    {
        private int _userId;
        private long _uid;
        private string _attributeKey;
        private string _attributeValue;
        /// <summary>
        /// These three codes are short? and stored as given. No allowed values are checked here,
        /// and null stays distinct from 0.
        /// </summary>
        private short? _isRequire;
        private short? _isEditable;
        private short? _groupType;

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// attributeKey and attributeValue are free strings; this class neither trims nor validates
        /// them.
        /// </summary>
        public virtual string attributeKey
        {
            get { return _attributeKey; }
            set { _attributeKey = value; }
        }
        public virtual string attributeValue
        {
            get { return _attributeValue; }
            set { _attributeValue = value; }
        }
        public virtual short? isRequire
        {
            get { return _isRequire; }
            set { _isRequire = value; }
        }
        public virtual short? isEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }
        public virtual short? groupType
        {
            get { return _groupType; }
            set { _groupType = value; }
        }
    }
}
