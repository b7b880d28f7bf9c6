/*
 * Holds one user operation reason for sync as plain data: a user id, a uid marked UniqueField, a
 * detail text, short-typed enable and type values, and an update time.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
    public class SyncUserOperationReason : Entity {
        private int _userId;
        public virtual int userId {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _uid;
        [UniqueField]
        public virtual long uid {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _detail;
        /// <summary>
        /// From detail onward the public properties are not virtual, unlike userId and uid.
        /// </summary>
        public string detail {
            get { return _detail; }
            set { _detail = value; }
        }

        /// <summary>
        /// The backing members from here down are private auto-properties rather than fields, and
        /// each public property simply forwards to one of them.
        /// </summary>
        private short _enable { get; set; }
        public short enable {
            get { return _enable; }
            set { _enable = value; }
        }

        private short _type { get; set; }
        public short type {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Non-nullable, so a value that was never set reads as DateTime.MinValue.
        /// </summary>
        private DateTime _updateDatetime { get; set; }
        public DateTime updateDatetime {
            get { return _updateDatetime; }
            set { _updateDatetime = value; }
        }
    }

}
