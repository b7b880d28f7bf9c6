// Stand-in for the POS client (PosTouch): what the cashier's payment context hands around (tickets, cards,
// coupons, promotions). The deposit context refuses them all, so they carry nothing here.
namespace PeltaLin.Domain.Objects
{
    public class Ticket
    {
    }

    public class CustomerPrivilegeCard
    {
    }

    public class PrepaidCardDto
    {
    }

    public class PrepaidCardCost
    {
    }

    public class ShoppingCardDto
    {
    }

    public class ShoppingCardCost
    {
    }

    public class CouponCost
    {
    }

    public class UnusedCoupon
    {
    }

    public class PromotionExpectedItemWrapper
    {
    }

    public class PeltaLinPayCoupon
    {
    }
}
