// Stand-in for the POS client (PosTouch): the store's configuration from the back office.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IUserConfigRepository
    {
        bool EqualsValue(UserConfigKeys key, string value);
    }
}
