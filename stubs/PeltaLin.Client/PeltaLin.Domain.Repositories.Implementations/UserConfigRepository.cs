// Stand-in for the POS client (PosTouch): the repository of the client's UserConfig table; no member is called by the parts yet.
namespace PeltaLin.Domain.Repositories.Implementations
{
    public class UserConfigRepository : IUserConfigRepository
    {
    }
}
