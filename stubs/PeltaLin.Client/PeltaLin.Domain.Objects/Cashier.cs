// Stand-in for the POS client (PosTouch): the signed-in cashier.
namespace PeltaLin.Domain.Objects
{
    public class Cashier
    {
        public static Cashier Current { get; set; } = new Cashier { UId = 1, Name = "Cashier", JobNumber = "001" };

        public long UId { get; set; }
        public string Name { get; set; }
        public string JobNumber { get; set; }
    }
}
