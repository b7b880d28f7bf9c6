// Stand-in for the POS client (PosTouch): the repository of the client's SyncImage table; no member is called by the parts yet.
namespace PeltaLin.Domain.Repositories.Implementations
{
    public class SyncImageRepository : ISyncImageRepository
    {
    }
}
