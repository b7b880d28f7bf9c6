/*
 * Carries one notification for sync: title, message, an optional client print notify flag, an
 * optional end time and a required creation time.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncNotification : Entity
    {
        private int _userId;
        /// <summary>
        /// Both userId and uid carry UniqueField, unlike most entities here, where only one member
        /// does.
        /// </summary>
        [UniqueField]
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _uid;
        [UniqueField]
        public virtual long uid { get { return _uid; } set { _uid = value; } }

        private string _title;
        public virtual string title { get { return _title; } set { _title = value; } }

        private string _message;
        public virtual string message { get { return _message; } set { _message = value; } }

        public short? clientPrintNotify { get; set; }

        private DateTime? _endDatetime;
        public virtual DateTime? endDatetime { get { return _endDatetime; } set { _endDatetime = value; } }

        /// <summary>
        /// createdDatetime is a non-nullable DateTime, so if it is never set it holds
        /// DateTime.MinValue, whereas endDatetime stays null.
        /// </summary>
        private DateTime _createdDatetime;
        public virtual DateTime createdDatetime { get { return _createdDatetime; } set { _createdDatetime = value; } }
    }
}
