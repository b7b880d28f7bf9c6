/*
 * Stores one configuration value as a string for a user and a config type number, with both of
 * those members carrying UniqueField. The value is neither typed nor parsed here.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserConfig : Entity
    {
        private int _userId;
        [UniqueField]
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private int _configTypeNumber;
        [UniqueField]
        public virtual int configTypeNumber { get { return _configTypeNumber; } set { _configTypeNumber = value; } }

        private string _configValue;
        public virtual string configValue { get { return _configValue; } set { _configValue = value; } }
    }
}
