// Stand-in for the POS client (PosTouch): the client's payment plug-in services; no member is called by the parts yet.
namespace PeltaLin.Domain.Services
{
    public interface IPayPluginServices : IBaseServices
    {
    }
}
