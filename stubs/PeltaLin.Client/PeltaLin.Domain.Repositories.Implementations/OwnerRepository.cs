// Stand-in for the POS client (PosTouch): the store account, which the client reads from its database; here the
// signed-in account (SecurityContext.Account).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class OwnerRepository : IOwnerRepository
    {
        public Owner Get(bool fromCache = false, string connectionString = null)
        {
            return SecurityContext.Account;
        }
    }
}
