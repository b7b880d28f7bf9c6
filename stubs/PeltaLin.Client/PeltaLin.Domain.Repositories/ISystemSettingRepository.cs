// Stand-in for the POS client (PosTouch): the settings of this machine.
namespace PeltaLin.Domain.Repositories
{
    public interface ISystemSettingRepository
    {
        bool EqualsValue(SystemSettingKey key, string value);

        string GetValue(SystemSettingKey key, string defaultValue = null);

        void Set(SystemSettingKey key, string value, string remark);
    }
}
