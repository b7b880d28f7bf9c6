/*
 * Pairs a pass product with how many times it is used; the count starts at 0 with the one-argument
 * constructor and grows through addUseTimes.
 */
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class SelectPassProduct
    {
        public PassProduct PassProduct { get; set; }

        public int UseTimes { get; set; } = 0;

        public SelectPassProduct(PassProduct passProduct)
        {
            this.PassProduct = passProduct;
        }

        public SelectPassProduct(PassProduct passProduct, int useTimes)
        {
            this.PassProduct = passProduct;
            this.UseTimes = useTimes;
        }

        public void addUseTimes(int useTimes)
        {
            this.UseTimes += useTimes;
        }
    }
}
