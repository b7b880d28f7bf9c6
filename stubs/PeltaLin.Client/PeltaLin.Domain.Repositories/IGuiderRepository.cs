// Stand-in for the POS client (PosTouch): the store's guides and technicians.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IGuiderRepository
    {
        Guider GetGuiderByUId(long uid);
    }
}
