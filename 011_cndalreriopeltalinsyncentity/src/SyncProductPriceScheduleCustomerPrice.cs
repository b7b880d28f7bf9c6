/*
 * Holds one price row that links rule ids, a product uid, a customer user id and a customer
 * category uid to a price. All values except id are nullable, and no property carries UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductPriceScheduleCustomerPrice : Entity
    {
        private int? _ruleUserId;
        private long? _ruleUid;
        private long? _productUid;
        /// <summary>
        /// customerUserId and customerCategoryUid are independent nullables; nothing here requires
        /// one, the other or both to be set.
        /// </summary>
        private int? _customerUserId;
        private long? _customerCategoryUid;
        /// <summary>
        /// Nullable decimal, so a row can hold no price at all, which is distinct from a price of
        /// 0.
        /// </summary>
        private decimal? _price;
        private int _id;

        public virtual int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public virtual int? ruleUserId
        {
            get { return _ruleUserId; }
            set { _ruleUserId = value; }
        }
        public virtual long? ruleUid
        {
            get { return _ruleUid; }
            set { _ruleUid = value; }
        }
        public virtual long? productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }
        public virtual int? customerUserId
        {
            get { return _customerUserId; }
            set { _customerUserId = value; }
        }
        public virtual long? customerCategoryUid
        {
            get { return _customerCategoryUid; }
            set { _customerCategoryUid = value; }
        }
        public virtual decimal? price
        {
            get { return _price; }
            set { _price = value; }
        }
    }
}
