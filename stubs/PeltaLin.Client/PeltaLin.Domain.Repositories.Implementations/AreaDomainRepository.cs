// Stand-in for the POS client (PosTouch): the repository of the client's AreaDomain table; no member is called by the parts yet.
namespace PeltaLin.Domain.Repositories.Implementations
{
    public class AreaDomainRepository : IAreaDomainRepository
    {
    }
}
