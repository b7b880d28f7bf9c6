// Stand-in for the POS client (PosTouch): the settings of this machine, which the client keeps in its local database; here a set
// that starts empty.
using System.Collections.Generic;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class SystemSettingRepository : ISystemSettingRepository
    {
        public Dictionary<SystemSettingKey, string> Values { get; } = new Dictionary<SystemSettingKey, string>();

        public bool EqualsValue(SystemSettingKey key, string value)
        {
            return GetValue(key, null) == value;
        }

        public string GetValue(SystemSettingKey key, string defaultValue)
        {
            return Values.TryGetValue(key, out var stored) ? stored : defaultValue;
        }

        public void Set(SystemSettingKey key, string value, string remark)
        {
            Values[key] = value;
        }
    }
}
