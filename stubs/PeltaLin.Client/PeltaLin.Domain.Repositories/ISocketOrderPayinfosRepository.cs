// Stand-in for the POS client (PosTouch): one of its repositories; the parts only map it, so it has no members here.
namespace PeltaLin.Domain.Repositories
{
    public interface ISocketOrderPayinfosRepository
    {
    }
}
