// Stand-in for the POS client (PosTouch): the store's options.
namespace PeltaLin.Domain.Repositories
{
    public interface IUserOptionRepository
    {
        UserOption Get();
    }
}
