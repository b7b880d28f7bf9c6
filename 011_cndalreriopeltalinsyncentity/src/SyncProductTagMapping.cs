/*
 * Links one product to one product tag and records a creation time. Both productUid and
 * productTagUid carry UniqueField, and productUid is also marked as a foreign key to SyncProduct.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductTagMapping : Entity
    {
        private int _userId;
        public virtual int userId { get { return _userId; } set { _userId = value; } }

        private long _productUid;
        [UniqueField]
        [ForeignKey("SyncProduct")]
        public virtual long productUid { get { return _productUid; } set { _productUid = value; } }

        private long _productTagUid;
        [UniqueField]
        public virtual long productTagUid { get { return _productTagUid; } set { _productTagUid = value; } }

        /// <summary>
        /// createdDateTime is non-nullable and holds DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _createdDateTime;
        public virtual DateTime createdDateTime { get { return _createdDateTime; } set { _createdDateTime = value; } }
    }
}
