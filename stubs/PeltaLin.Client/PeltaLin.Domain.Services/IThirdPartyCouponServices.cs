// Stand-in for the POS client (PosTouch): group-buy coupon service (cancels the coupons a payment used).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface IThirdPartyCouponServices
    {
        bool Cancel(ThirdPartyCouponCancelV2RequestModel request, ref ThirdPartyCouponCancelV2ResponseModel response, ref string msg);
    }
}
