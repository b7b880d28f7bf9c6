// Stand-in for the POS client (PosTouch): cancelling group-buy and third-party (Douyin) coupons.
namespace PeltaLin.Domain.Objects
{
    public class ThirdPartyCouponCancelV2RequestModel
    {
        public string localOrderNo { get; set; }
        public string payMethodCode { get; set; }
    }

    public class ThirdPartyCouponCancelV2ResponseModel
    {
        public bool success { get; set; }
    }

    public class CancelCouponResult
    {
        public string code { get; set; }
        public bool cancelSuccess { get; set; }
        public string desc { get; set; }
    }
}
