// Stand-in for the POS client (PosTouch): the till's local settings.
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface ISystemSettingRepository
    {
        string GetValue(SystemSettingKey key, string defaultValue);

        void Set(SystemSettingKey key, string value, string remark);
    }
}
