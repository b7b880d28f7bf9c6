// Stand-in for the POS client (PosTouch): the back-office switches of the account.
namespace PeltaLin.Domain.Repositories
{
    public interface IUserConfigRepository
    {
        bool EqualsValue(UserConfigKeys key, string value);
    }
}
