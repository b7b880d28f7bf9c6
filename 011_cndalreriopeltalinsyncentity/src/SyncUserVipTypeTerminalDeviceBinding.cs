/*
 * Holds a device binding shaped like the user terminal binding, but scoped by a vipType as well as
 * a userId. It has a key, a device number and name, a source type and three timestamps, and no
 * property carries UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserVipTypeTerminalDeviceBinding: Entity
    {
        private int _userId;
        /// <summary>
        /// vipType is a non-nullable int, so an unset value reads as 0.
        /// </summary>
        private int _vipType;
        /// <summary>
        /// key is a free string stored as given.
        /// </summary>
        private string _key;
        private string _clientDeviceNO;
        private DateTime _createDateTime;
        /// <summary>
        /// Only the bind time is nullable. Creation and expiry read DateTime.MinValue until
        /// assigned, and no date is compared with another here.
        /// </summary>
        private DateTime? _bindDateTime;
        private DateTime _expiredDateTime;
        private short? _sourceType;
        private string _clientDeviceName;

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public virtual int vipType
        {
            get { return _vipType; }
            set { _vipType = value; }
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
