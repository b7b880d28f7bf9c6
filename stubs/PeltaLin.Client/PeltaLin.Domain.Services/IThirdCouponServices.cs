// Stand-in for the POS client (PosTouch): third-party platform coupons (e.g. Douyin): cancelling used codes.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface IThirdCouponServices
    {
        bool CommonCancelCoupon(HashSet<string> codes, long appointmentUid, out List<CancelCouponResult> results, out string msg);

        bool CancelCoupon(string code, int couponSourceType, int cancelType, out string msg);
    }
}
