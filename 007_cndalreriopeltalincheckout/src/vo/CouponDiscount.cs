/*
 * Holds the amounts for one applied coupon and derives its counted value: the face amount when it
 * is nonzero, otherwise one of two discount amounts, minus any overflow.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class CouponDiscount
    {
        public Coupon Coupon { get; set; }

        /// <summary>
        ///  券面值
        /// </summary>
        public decimal FaceAmount { get; set; }
        /// <summary>
        ///  财务抵消值
        /// </summary>
        public decimal FinaOffsetAmount { get; set; }

        /// <summary>
        ///  营销抵扣金额,满份抵扣
        /// </summary>
        public decimal DiscountAmount { get; set; }

        /// <summary>
        ///  营销抵扣金额,决算抵扣
        /// </summary>
        public decimal BusiDiscountAmount { get; set; }

        /// <summary>
        /// 在非退款单上产生的溢出金额
        /// </summary>
        public decimal OverflowAmount { get; set; }

        /// <summary>
        /// A face amount of 50 with an overflow of 8 gives 42.
        /// </summary>
        public decimal GetEffectiveAmount()
        {
            return GetCouponAmount() - OverflowAmount;
        }

        public decimal GetCouponAmount()
        {
            // A zero face amount falls back to BusiDiscountAmount when the promotion coupon
            // reports isOpenIncome, and to DiscountAmount otherwise. In that case Coupon and its
            // PromotionCoupon must be non-null.
            if (FaceAmount == decimal.Zero)
                return Coupon.PromotionCoupon.isOpenIncome() ? BusiDiscountAmount : DiscountAmount;
            else
                return FaceAmount;
        }

        public CouponDiscount(Coupon coupon)
        {
            this.Coupon = coupon;
        }

    }

}
