using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// This class has no property tagged UniqueField; items refer to their group through groupUid.
    /// </summary>
    public class SyncProductColorSize : Entity
    {
        private string _name;
        private string _pinyin;
        private int? _orderNumber;
        private int? _type;
        /// <summary>
        /// Non-nullable long, so an item with no group assigned reports 0.
        /// </summary>
        private long _groupUid;
        private string _number;

        /// <summary>
        /// Declares three color and size entities: an item with a group uid, a base record with
        /// userId, type and number tagged UniqueField, and a group whose uid is tagged UniqueField.
        /// The type code has a different numeric type in each: int? on the item, int on the base
        /// record and short on the group. Copying it from one to another therefore needs a
        /// conversion.
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual string pinyin
        {
            get { return _pinyin; }
            set { _pinyin = value; }
        }

        public virtual int? orderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }

        public virtual int? type
        {
            get { return _type; }
            set { _type = value; }
        }
        
        public virtual long groupUid
        {
            get { return _groupUid; }
            set { _groupUid = value; }
        }

        public virtual string number
        {
            get { return _number; }
            set { _number = value; }
        }

    }

    public class SyncProductColorSizeBase : Entity
    {
        /// <summary>
        /// id carries no UniqueField tag. Two records with the same userId, type and number share
        /// the tagged combination whatever their ids.
        /// </summary>
        public long id { get; set; }

        [UniqueField]
        public long userId { get; set; }
        
        [UniqueField]
        public int type { get; set; }

        public string name { get; set; }

        [UniqueField]
        public string number { get; set; }

        public string pinyin { get; set; }

        /// <summary>
        /// sortNo is long? here, where the other two classes use an int? orderNumber.
        /// </summary>
        public long? sortNo { get; set; }
    }

    public class SyncProductColorSizeGroup : Entity
    {
        private long _uid;
        private short _type;
        private string _groupName;
        private string _pinyin;
        private int? _orderNumber;

        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public virtual short type
        {
            get { return _type; }
            set { _type = value; }
        }

        public virtual string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public virtual string pinyin
        {
            get { return _pinyin; }
            set { _pinyin = value; }
        }

        public virtual int? orderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }
    }
}
