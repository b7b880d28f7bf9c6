/*
 * Holds a coupon's checkout data: its code, expiry date, source type, an optional purchase price
 * and the linked promotion coupon together with that coupon's uid.
 */
using System;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class Coupon
    {
        /// <summary>
        /// Nullable, so a coupon with no price set reads null rather than zero.
        /// </summary>
        public decimal? BuyPrice { set; get; }
        /// <summary>
        /// Starts as a new, empty PromotionCoupon, so the PromotionCoupon property is never null
        /// unless a caller assigns null to it.
        /// </summary>
        private cn.dalrerio.peltalin.checkout.domain.PromotionCoupon promotionCoupon = new cn.dalrerio.peltalin.checkout.domain.PromotionCoupon();
        private long promotionCouponUid;
        private string code;
        private DateTime? expiredDate;
        private string sourceType;

        public virtual String Code
       {
           get { return code; }
           set { this.code = value; }
        }
          public virtual PromotionCoupon PromotionCoupon
       {
           get { return promotionCoupon; }
           set { this.promotionCoupon = value; }
        }
          public virtual long PromotionCouponUid
       {
           get { return promotionCouponUid; }
           set { this.promotionCouponUid = value; }
        }
          public virtual DateTime? ExpiredDate
       {
           get { return expiredDate; }
           set { this.expiredDate = value; }
        }
          public virtual string SourceType
       {
           get { return sourceType; }
           set { this.sourceType = value; }
        }
       
        
    }
}
