// Stand-in for the POS client (PosTouch): a way to pay (or to refund).
namespace PeltaLin.Domain.Objects
{
    public class PaymentMethod
    {
        public string Code { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
