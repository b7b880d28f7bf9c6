// Stand-in for the POS client (PosTouch): third-party platform coupon cancelling; it cancels what it is given and keeps it.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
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
