// Stand-in for the POS client (PosTouch): the store's guides and technicians.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IGuiderRepository
    {
        Guider GetGuiderByUId(long uid);

        /// <summary>All the store's guides.</summary>
        List<Guider> GetGuiders();
    }
}
