// Stand-in for the POS client (PosTouch): the cash coupons on the till.
namespace PeltaLin.Domain.Repositories
{
    public interface ICashCouponRepository
    {
    }
}
