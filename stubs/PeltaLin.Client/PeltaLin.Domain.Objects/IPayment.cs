// Stand-in for the POS client (PosTouch): a payment chosen at the cashier.
namespace PeltaLin.Domain.Objects
{
    public enum PayMethodType
    {
        Cash = 0,
        Service = 1,
        Third = 2
    }

    public interface IPayment
    {
        decimal BookAmount { get; set; }
        PayMethodType PayMethodType { get; }
    }
}
