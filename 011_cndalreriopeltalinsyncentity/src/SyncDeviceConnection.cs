/*
 * Two-field sync record that pairs an int userId with a long version. Both virtual properties only
 * get and set private fields, so an unset instance reads zero for each.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncDeviceConnection : Entity
    {
        int _userId;

        long _version;

        public virtual int userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        public virtual long version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
    }
}
