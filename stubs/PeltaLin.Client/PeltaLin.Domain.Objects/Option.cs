// Stand-in for the POS client (PosTouch): an entry of a pick list (here a member's pet).
namespace PeltaLin.Domain.Objects
{
    public class Option
    {
        public long Id { get; set; }
        public int Index { get; set; }
        public string Description { get; set; }
        public string PetSex { get; set; }
        public long? PetType { get; set; }
        public string PetTypeName { get; set; }
    }
}
