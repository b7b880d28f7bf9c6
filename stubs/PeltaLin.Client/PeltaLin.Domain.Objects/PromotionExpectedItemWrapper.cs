// Stand-in for the POS client (PosTouch): what the cashier's payment context hands around (tickets, cards,
// coupons, promotions). The deposit context refuses them all, so they carry nothing here.
namespace PeltaLin.Domain.Objects
{
    public class PromotionExpectedItemWrapper
    {
    }
}
