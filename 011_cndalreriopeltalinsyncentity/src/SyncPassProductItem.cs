/*
 * Pass product item record for a merchant that ties a passProductUid to a productUid with an
 * optional times count and timestamps. Its keys are non-nullable longs, so unset ones read 0, and
 * uid is the only member tagged UniqueField. Each virtual property only reads or writes its
 * private field.
 */
using System;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncPassProductItem : Entity
    {
        private long _uid;

        private long _userId;

        private long _passProductUid;

        private long _productUid;

        /// <summary>
        /// This is nullable: null and 0 are different values here, and nothing maps one onto the
        /// other.
        /// </summary>
        private int? _times;

        private DateTime _createdDatetime;

        /// <summary>
        /// This is nullable and stays null until first set, while createdDatetime defaults to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _updatedDatetime;

        [UniqueField]
        public virtual long uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }


        public virtual long userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }


        public virtual long passProductUid
        {
            get
            {
                return _passProductUid;
            }
            set
            {
                _passProductUid = value;
            }
        }


        public virtual long productUid
        {
            get
            {
                return _productUid;
            }
            set
            {
                _productUid = value;
            }
        }


        public virtual int? times
        {
            get
            {
                return _times;
            }

            set
            {
                _times = value;
            }
        }


        public virtual DateTime createdDatetime
        {
            get
            {
                return _createdDatetime;
            }
            set
            {
                _createdDatetime = value;
            }
        }


        public virtual DateTime? updatedDatetime
        {
            get
            {
                return _updatedDatetime;
            }
            set
            {
                _updatedDatetime = value;
            }
        }
    }
}
