/*
 * Describes one advertisement for a second screen: title, ad type, file url, optional order index,
 * enabled flag, creation time, optional start and end times, and a range type. It sits under a
 * userId, with uid as the UniqueField member.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSecondScreenAD : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private string _title;
        public virtual string title { get { return _title; } set { _title = value; } }

        /// <summary>
        /// adType, enabled and rangeType are non-nullable, so each reads as 0 when unset.
        /// </summary>
        private int _adType;
        public virtual int adType { get { return _adType; } set { _adType = value; } }

        private string _fileUrl;
        public virtual string fileUrl { get { return _fileUrl; } set { _fileUrl = value; } }

        private int? _orderIndex;
        public virtual int? orderIndex { get { return _orderIndex; } set { _orderIndex = value; } }

        private int _enabled;
        public virtual int enabled { get { return _enabled; } set { _enabled = value; } }

        private DateTime _createdDateTime;
        public virtual DateTime createdDateTime { get { return _createdDateTime; } set { _createdDateTime = value; } }

        /// <summary>
        /// startDateTime and endDateTime are nullable, so either bound of the period can be absent.
        /// createdDateTime is not nullable and holds DateTime.MinValue until set.
        /// </summary>
        private DateTime? _startDateTime;
        public virtual DateTime? startDateTime { get { return _startDateTime; } set { _startDateTime = value; } }

        private DateTime? _endDateTime;
        public virtual DateTime? endDateTime { get { return _endDateTime; } set { _endDateTime = value; } }

        private short _rangeType;
        public virtual short rangeType { get { return _rangeType; } set { _rangeType = value; } }
    }
}
