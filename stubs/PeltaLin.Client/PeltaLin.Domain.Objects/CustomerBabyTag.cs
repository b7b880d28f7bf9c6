// Stand-in for the POS client (PosTouch): a baby tag of the back office (a milk or a diaper brand), as the sync data holds it.
namespace PeltaLin.Domain.Objects
{
    public class CustomerBabyTag
    {
        public long Uid { get; set; }
        public string Name { get; set; }
        public long? GroupUid { get; set; }
    }
}
