// Stand-in for the POS client (PosTouch): a member (customer) with what was loaded about it.
namespace PeltaLin.Domain.Objects
{
    public class Customer
    {
        public long UId { get; set; }
        public string Name { get; set; }
        public string Tel { get; set; }
        public CustomerAttachedInfo AttachedInfoResult { get; set; }
    }
}
