// Stand-in for the POS client (PosTouch): group-buy coupon cancelling; it cancels what it is given and keeps it.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class ThirdPartyCouponServices : IThirdPartyCouponServices
    {
        public static List<string> Cancelled { get; } = new List<string>();

        public bool Cancel(ThirdPartyCouponCancelV2RequestModel request, ref ThirdPartyCouponCancelV2ResponseModel response, ref string msg)
        {
            lock (Cancelled)
            {
                Cancelled.Add(request.localOrderNo + "/" + request.payMethodCode);
            }
            response = new ThirdPartyCouponCancelV2ResponseModel { success = true };
            return true;
        }
    }
}
