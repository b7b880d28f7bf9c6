// Stand-in for the POS client (PosTouch): the outcome of cancelling one third-party coupon code.
namespace PeltaLin.Domain.Objects
{
    public class CancelCouponResult
    {
        public string code { get; set; }
        public bool cancelSuccess { get; set; }
        public string desc { get; set; }
    }
}
