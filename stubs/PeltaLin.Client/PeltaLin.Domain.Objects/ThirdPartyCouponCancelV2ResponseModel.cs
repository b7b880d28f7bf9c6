// Stand-in for the POS client (PosTouch): the answer to a group-buy coupon cancel.
namespace PeltaLin.Domain.Objects
{
    public class ThirdPartyCouponCancelV2ResponseModel
    {
        public bool success { get; set; }
    }
}
