// Stand-in for the POS client (PosTouch): a pet breed.
namespace PeltaLin.Domain.Objects
{
    public class PetType
    {
        public long? id { get; set; }
        public string typeName { get; set; }
    }
}
