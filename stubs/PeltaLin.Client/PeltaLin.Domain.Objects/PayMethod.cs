// Stand-in for the POS client (PosTouch): a pay method of the store.
namespace PeltaLin.Domain.Objects
{
    public class PayMethod
    {
        public long PayMethodCode { get; set; }
        public string Name { get; set; }
    }
}
