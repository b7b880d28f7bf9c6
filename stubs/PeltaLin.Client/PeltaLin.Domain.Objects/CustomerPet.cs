// Stand-in for the POS client (PosTouch): a member's pet.
namespace PeltaLin.Domain.Objects
{
    public class CustomerPet
    {
        public long uid { get; set; }
        public string petName { get; set; }
        /// <summary>1 male, 2 female.</summary>
        public int? petSex { get; set; }
        public long? petType { get; set; }
        public string petTypeName { get; set; }
    }
}
