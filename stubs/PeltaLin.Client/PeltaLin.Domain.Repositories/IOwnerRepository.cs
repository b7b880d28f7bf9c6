// Stand-in for the POS client (PosTouch): the repository of the owner table (the store account).
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IOwnerRepository
    {
        /// <summary>The first owner row of the database named by connectionString (the client's own when null); null when there is none.</summary>
        Owner Get(bool reload = false, string connectionString = null);

        /// <summary>Stamps the version the client runs on the account's owner row in the client's Pos database.</summary>
        bool ModifyApplicationVersion(string account, string version);

        /// <summary>The same in one of the host's databases.</summary>
        bool ModifyHostApplicationVersion(string account, string version, Databases database);
    }
}
