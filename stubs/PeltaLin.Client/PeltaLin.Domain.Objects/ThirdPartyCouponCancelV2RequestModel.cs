// Stand-in for the POS client (PosTouch): a request to cancel a payment's group-buy coupons.
namespace PeltaLin.Domain.Objects
{
    public class ThirdPartyCouponCancelV2RequestModel
    {
        public string localOrderNo { get; set; }
        public string payMethodCode { get; set; }
    }
}
