/*
 * Holds per-user customer settings: a customer day, its point multiple and type, a default client
 * category uid and a customerDays string. userId is the UniqueField member, and there is no uid of
 * its own.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerManagement : Entity
    {
        private int _userId;
        [UniqueField()]
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private int? _customerDay;
        public virtual int? customerDay { get { return _customerDay; } set { _customerDay = value; } }

        /// <summary>
        /// customerDayPointMultiple is decimal?, so it can hold a fractional multiple such as 1.5,
        /// and it is null when absent.
        /// </summary>
        private decimal? _customerDayPointMultiple;
        public virtual decimal? customerDayPointMultiple { get { return _customerDayPointMultiple; } set { _customerDayPointMultiple = value; } }

        private int? _customerDayType;
        public virtual int? customerDayType { get { return _customerDayType; } set { _customerDayType = value; } }

        private long? _defaultCategoryUidForClient;
        public virtual long? defaultCategoryUidForClient { get { return _defaultCategoryUidForClient; } set { _defaultCategoryUidForClient = value; } }

        private string _customerDays;
        public virtual string customerDays { get { return _customerDays; } set { _customerDays = value; } }
    }
}
