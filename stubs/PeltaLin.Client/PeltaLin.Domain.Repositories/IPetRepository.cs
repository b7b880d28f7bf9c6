// Stand-in for the POS client (PosTouch): pet data (breeds).
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IPetRepository
    {
        List<PetType> GetAllPetTypes();
    }
}
