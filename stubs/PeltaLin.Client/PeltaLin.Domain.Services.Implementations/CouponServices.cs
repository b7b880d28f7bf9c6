// Stand-in for the POS client (PosTouch): its coupon services. They cancel every code they are given and keep
// what they cancelled, as the platforms would answer for valid codes.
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

    public class ThirdCouponServices : IThirdCouponServices
    {
        public static List<string> Cancelled { get; } = new List<string>();

        public bool CommonCancelCoupon(HashSet<string> codes, long appointmentUid, out List<CancelCouponResult> results, out string msg)
        {
            msg = string.Empty;
            lock (Cancelled)
            {
                Cancelled.AddRange(codes);
            }
            results = codes.Select(o => new CancelCouponResult { code = o, cancelSuccess = true }).ToList();
            return true;
        }

        public bool CancelCoupon(string code, int couponSourceType, int cancelType, out string msg)
        {
            msg = string.Empty;
            lock (Cancelled)
            {
                Cancelled.Add(code);
            }
            return true;
        }
    }
}
