/*
 * Bundles a coupon combination with the coupons that make it up. The expected rule and the
 * over-limit flag start unset.
 */
using cn.dalrerio.peltalin.checkout.domain;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class CombineCouponResult
    {
        /// <summary>
        ///  匹配的券
        /// </summary>
        public List<Coupon> Coupons { get; set; }
        /// <summary>
        ///  期望的匹配规则
        /// </summary>
        public ExpectedMatchingRule ExpectRule { get; set; }
        /// <summary>
        ///  优惠券组合
        /// </summary>
        public CombineResult Combine { get; set; }

        /// <summary>
        ///  叠加券超出限制
        /// </summary>
        public bool IsOverLimit { get; set; }

        public CombineCouponResult(CombineResult combine, List<Coupon> coupons)
        {
            Combine = combine;
            Coupons = coupons;
            //为了兼容,进行赋值
            if (combine != null && coupons != null)
            {
                // Overwrites the combine's PromotionCoupons with each coupon's PromotionCoupon in
                // the same order, which changes the caller's CombineResult. A null element in
                // coupons throws here.
                combine.PromotionCoupons = (from o in coupons select o.PromotionCoupon).ToList();
            }
        }

    }
}
