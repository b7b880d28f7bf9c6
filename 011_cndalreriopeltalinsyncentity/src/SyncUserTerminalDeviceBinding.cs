/*
 * Holds a binding between a user and a client device: a key, a device number and name, a source
 * type and three timestamps. No property carries UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserTerminalDeviceBinding : Entity
    {
        private int _userId;
        private string _key;
        private string _clientDeviceNO;
        /// <summary>
        /// Creation and expiry times are non-nullable and read DateTime.MinValue until set. The
        /// bind time is nullable, so an unbound record can leave it null.
        /// </summary>
        private DateTime _createDateTime;
        private DateTime? _bindDateTime;
        /// <summary>
        /// Expiry is stored as given; this class does not compare it with the current time or with
        /// the other dates.
        /// </summary>
        private DateTime _expiredDateTime;
        private short? _sourceType;
        private string _clientDeviceName;

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public virtual string key
        {
            get { return _key; }
            set { _key = value; }
        }
        public virtual string clientDeviceNO
        {
            get { return _clientDeviceNO; }
            set { _clientDeviceNO = value; }
        }
        public virtual DateTime createDateTime
        {
            get { return _createDateTime; }
            set { _createDateTime = value; }
        }
        public virtual DateTime? bindDateTime
        {
            get { return _bindDateTime; }
            set { _bindDateTime = value; }
        }
        public virtual DateTime expiredDateTime
        {
            get { return _expiredDateTime; }
            set { _expiredDateTime = value; }
        }
        public virtual short? sourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }
        public virtual string clientDeviceName
        {
            get { return _clientDeviceName; }
            set { _clientDeviceName = value; }
        }
    }
}
