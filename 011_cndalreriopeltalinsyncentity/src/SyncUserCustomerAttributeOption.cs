/*
 * Holds one option value for a customer attribute, linked through attributeUid, with creation and
 * update times. No property carries UniqueField.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserCustomerAttributeOption : Entity
    {
        private int _userId;
        private long _uid;
        private long _attributeUid;
        private string _optionValue;
        private DateTime _createdDateTime;
        private DateTime _updatedDateTime;

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// From here on the properties are not virtual, unlike userId and uid above.
        /// </summary>
        public long attributeUid
        {
            get { return _attributeUid; }
            set { _attributeUid = value; }
        }
        public string optionValue
        {
            get { return _optionValue; }
            set { _optionValue = value; }
        }
        /// <summary>
        /// Both timestamps are non-nullable and read DateTime.MinValue until assigned. Nothing
        /// keeps the update time at or after the creation time.
        /// </summary>
        public DateTime createdDateTime
        {
            get { return _createdDateTime; }
            set { _createdDateTime = value; }
        }
        public DateTime updatedDateTime
        {
            get { return _updatedDateTime; }
            set { _updatedDateTime = value; }
        }
    }
}
