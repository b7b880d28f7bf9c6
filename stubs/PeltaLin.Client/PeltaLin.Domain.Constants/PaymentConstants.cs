// Stand-in for the POS client (PosTouch): pay method codes the cashier treats specially.
namespace PeltaLin.Domain.Constants
{
    public enum PaymentConstants
    {
        RefundtothePlatform = -6001,
        Exchange_Store_Credit = -6002
    }
}
