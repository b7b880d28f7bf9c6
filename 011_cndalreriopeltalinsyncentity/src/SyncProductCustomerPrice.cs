/*
 * Gives one product a price for one customer. productUid is marked as a foreign key to
 * SyncProduct. The entity also holds customerUserId and customerUid, a category uid, the price, a
 * salable flag, and minimum and base quantities. It sits under a userId, with uid as the
 * UniqueField member.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductCustomerPrice : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private long _productUid;
        /// <summary>
        /// ForeignKey names SyncProduct by string, so renaming that class leaves this argument
        /// pointing at the old name.
        /// </summary>
        [ForeignKey("SyncProduct")]
        public virtual long productUid { get { return _productUid; } set { _productUid = value; } }

        private int _customerUserId;
        public virtual int customerUserId { get { return _customerUserId; } set { _customerUserId = value; } }

        private long _categoryUid;
        public virtual long categoryUid { get { return _categoryUid; } set { _categoryUid = value; } }

        private long _customerUid;
        public virtual long customerUid { get { return _customerUid; } set { _customerUid = value; } }

        /// <summary>
        /// price, minQuantity and baseQuantity are decimal? and may be null, while the ids and
        /// salable are non-nullable and read as 0 when unset.
        /// </summary>
        private decimal? _price;
        public virtual decimal? price { get { return _price; } set { _price = value; } }

        private int _salable;
        public virtual int salable { get { return _salable; } set { _salable = value; } }

        private decimal? _minQuantity;
        public virtual decimal? minQuantity { get { return _minQuantity; } set { _minQuantity = value; } }

        private decimal? _baseQuantity;
        public virtual decimal? baseQuantity { get { return _baseQuantity; } set { _baseQuantity = value; } }
    }
}
