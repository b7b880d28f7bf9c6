// Stand-in for the POS client (PosTouch): the client's Owner services; no member is called by the parts yet.
namespace PeltaLin.Domain.Services.Implementations
{
    public class OwnerServices : IOwnerServices
    {
    }
}
