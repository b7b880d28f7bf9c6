/*
 * Links a product to the number of points that buys one unit of it for an account. It is a
 * three-field record of nullable virtual properties, with no logic and no UniqueField marker.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPointExchangeProduct : Entity
    {
        private int? _userId;
        /// 
        /// 账户ID
        /// 
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// decimal?, so fractional point prices can be represented.
        /// </summary>
        private decimal? _pointExchangeOneProduct;
        /// 
        /// 几积分兑换一摸商品
        /// 
        public virtual decimal? pointExchangeOneProduct
        {
            get { return _pointExchangeOneProduct; }
            set { _pointExchangeOneProduct = value; }
        }

        private long? _productUid;
        /// 
        /// 商品uid
        /// 
        public virtual long? productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }
    }
}
