/*
 * Base line item whose sellAmount is computed on every read as sellPrice times quantity, so 2.5
 * times 4 gives 10.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public abstract class ThirdDiscountItem
    {
        public decimal quantity { get; set; }

        public decimal sellPrice { get; set; }

        public decimal? discountAmount { get; set; }

        public decimal? incomeAmount { get; set; }

        public decimal sellAmount
        {
            get
            {
                return this.sellPrice * this.quantity;
            }
        }
    }
}
