/*
 * Carries one payment method's integer code with a requested amount and a paid amount; both
 * amounts are nullable and stay null until set.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class Paymethod
    {
        public decimal? PaidAmount { get; set; } = null;

        private int code;

        private decimal? amount;

        public decimal? Amount
        {
            get
            {
                return amount;
            }
            set
            {
                this.amount = value;
            }
        }

        public int Code
        {
            get
            {
                return code;
            }
            set
            {
                this.code = value;
            }
        }
    }
}
