// Stand-in for the POS client (PosTouch): the store account this client is signed in to.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IOwnerRepository
    {
        Owner Get(bool fromCache = false, string connectionString = null);
    }
}
