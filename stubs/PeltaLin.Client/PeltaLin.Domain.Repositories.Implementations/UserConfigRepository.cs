// Stand-in for the POS client (PosTouch): the back-office switches, which the client syncs from its server; here a set that
// starts empty (a switch not set equals no value).
using System.Collections.Generic;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class UserConfigRepository : IUserConfigRepository
    {
        public Dictionary<UserConfigKeys, string> Values { get; } = new Dictionary<UserConfigKeys, string>();

        public bool EqualsValue(UserConfigKeys key, string value)
        {
            return Values.TryGetValue(key, out var stored) && stored == value;
        }
    }
}
