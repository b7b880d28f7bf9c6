/*
 * Pairs a product Uid with a nullable point cost for one unit of that product. ProductUid reads 0
 * until set and PointExchangeOneProduct reads null, so callers can tell an unset cost from a zero
 * cost.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerPointExchangeProduct
    {

        private long productUid;
        private decimal? pointExchangeOneProduct;

        public virtual long ProductUid
        {
            set
            {
                this.productUid = value;
            }
            get
            {
                return this.productUid;
            }
        }


        public virtual decimal? PointExchangeOneProduct
        {
            set
            {
                this.pointExchangeOneProduct = value;
            }
            get
            {
                return this.pointExchangeOneProduct;
            }
        }
    }

}
