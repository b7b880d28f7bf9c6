/*
 * Carries one cashier record for sync: job number, name, telephone and password, enable and
 * front-end and back-end auth flags, creation and update times, and a uid marked UniqueField.
 * Every value-type member is nullable, so each can be absent on its own. No property checks or
 * transforms what it stores.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCashier : Entity
    {
        private int? _userId;
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _jobNumber;
        public virtual string jobNumber
        {
            get { return _jobNumber; }
            set { _jobNumber = value; }
        }

        private string _name;
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// password is returned exactly as it was set, because the setter applies no hashing or
        /// validation.
        /// </summary>
        private string _password;
        public virtual string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _tel;
        public virtual string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        /// <summary>
        /// enable, authFrontend and authBackend are int? rather than bool, so a missing value reads
        /// as null and stays distinct from 0.
        /// </summary>
        private int? _enable;
        public virtual int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private int? _authFrontend;
        public virtual int? authFrontend
        {
            get { return _authFrontend; }
            set { _authFrontend = value; }
        }

        private int? _authBackend;
        public virtual int? authBackend
        {
            get { return _authBackend; }
            set { _authBackend = value; }
        }

        private DateTime? _createdDatetime;
        public virtual DateTime? createdDatetime
        {
            get { return _createdDatetime; }
            set { _createdDatetime = value; }
        }

        private DateTime? _updatedDatetime;
        public virtual DateTime? updatedDatetime
        {
            get { return _updatedDatetime; }
            set { _updatedDatetime = value; }
        }

        private long? _uid;
        [UniqueField()]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// limitProductAuth is a non-virtual auto-property, unlike the wrapped members above.
        /// </summary>
        public short? limitProductAuth { get; set; }
    }
}
