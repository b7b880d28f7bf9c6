// Stand-in for the POS client (PosTouch): a guider (sales assistant) credited with a sale.
namespace PeltaLin.Domain.Objects
{
    public class Guider
    {
        public long UId { get; set; }
        public string Name { get; set; }
    }
}
