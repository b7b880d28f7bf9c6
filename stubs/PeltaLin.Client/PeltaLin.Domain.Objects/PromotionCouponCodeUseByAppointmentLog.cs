// Stand-in for the POS client (PosTouch): a coupon code used on an appointment.
namespace PeltaLin.Domain.Objects
{
    public class PromotionCouponCodeUseByAppointmentLog
    {
        public string promotionCouponCode { get; set; }
        public int promotionCouponCodeSourceType { get; set; }
    }
}
