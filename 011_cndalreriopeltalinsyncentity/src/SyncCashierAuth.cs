/*
 * Links a cashier (cashierUid) to an authority (authUid) for one userId. It has its own uid as the
 * UniqueField member, plus an enable flag and creation and update times. Every member is nullable.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCashierAuth : Entity
    {
        private long? _uid;
        [UniqueField()]
        public virtual long? uid { get { return _uid; } set { _uid = value; } }

        private int? _userId;
        public virtual int? userId { get { return _userId; } set { _userId = value; } }

        private long? _cashierUid;
        public virtual long? cashierUid { get { return _cashierUid; } set { _cashierUid = value; } }

        /// <summary>
        /// authUid is a plain id, and nothing here checks that the referenced authority exists.
        /// </summary>
        private long? _authUid;
        public virtual long? authUid { get { return _authUid; } set { _authUid = value; } }

        private int? _enable;
        public virtual int? enable { get { return _enable; } set { _enable = value; } }

        private DateTime? _createdDatetime;
        public virtual DateTime? createdDatetime { get { return _createdDatetime; } set { _createdDatetime = value; } }

        private DateTime? _updatedDatetime;
        public virtual DateTime? updatedDatetime { get { return _updatedDatetime; } set { _updatedDatetime = value; } }
    }
}
