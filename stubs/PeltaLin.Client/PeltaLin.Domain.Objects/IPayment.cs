// Stand-in for the POS client (PosTouch): a payment chosen at the cashier.
namespace PeltaLin.Domain.Objects
{
    public interface IPayment
    {
        decimal BookAmount { get; set; }
        PayMethodType PayMethodType { get; }
    }
}
