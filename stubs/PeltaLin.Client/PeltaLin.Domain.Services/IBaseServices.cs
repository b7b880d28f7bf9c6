// Stand-in for the POS client (PosTouch): the marker of the client's services.
namespace PeltaLin.Domain.Services
{
    public interface IBaseServices
    {
    }
}
