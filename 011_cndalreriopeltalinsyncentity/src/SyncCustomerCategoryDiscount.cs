/*
 * Holds one discount that a customer category gets on a product category, with the product
 * category named by its own user id and uid. The properties are virtual wrappers over private
 * fields, and only uid carries UniqueField. The discount is a decimal stored as given; how it is
 * applied to a price is decided by the code that reads it.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerCategoryDiscount : Entity
    {
        #region Private Fields

        private long _userId;
        private long _uid;
        private long _customerCategoryUid;
        /// <summary>
        /// The product category has its own user id field, separate from userId, so the two values
        /// can differ.
        /// </summary>
        private long _productCategoryUserId;
        private long _productCategoryUid;
        /// <summary>
        /// _discount is a non-nullable decimal, so an unset row reads as 0.
        /// </summary>
        private decimal _discount;
        public virtual long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public virtual long customerCategoryUid
        {
            get { return _customerCategoryUid; }
            set { _customerCategoryUid = value; }
        }
        public virtual long productCategoryUserId
        {
            get { return _productCategoryUserId; }
            set { _productCategoryUserId = value; }
        }
        public virtual long productCategoryUid
        {
            get { return _productCategoryUid; }
            set { _productCategoryUid = value; }
        }
        public virtual decimal discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

       
        #endregion
    }
}
