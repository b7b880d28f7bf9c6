// Stand-in for the POS client (PosTouch): its pet repository, in memory.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class PetRepository : IPetRepository
    {
        public static List<PetType> PetTypes { get; } = new List<PetType>
        {
            new PetType { id = 1, typeName = "英短" },
            new PetType { id = 2, typeName = "柯基" }
        };

        public List<PetType> GetAllPetTypes()
        {
            return new List<PetType>(PetTypes);
        }
    }
}
