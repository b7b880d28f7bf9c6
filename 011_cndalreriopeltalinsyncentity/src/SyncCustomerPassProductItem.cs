/*
 * Item record of a customer's pass product. It links customerPassProductUid, passProductUid and
 * productUid, and holds availableTimes and buyAvailableTimes counts plus timestamps. Every field
 * is nullable, including id, uid and userId, so a newly constructed instance reports null for all
 * of them rather than zero. Each virtual property only reads or writes its private field. No
 * member is tagged UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPassProductItem : Entity
    {
        private long? _uid;

        /// <summary>
        /// Null and 0 are different states here, because nothing substitutes a default when the
        /// count is absent.
        /// </summary>
        private int? _availableTimes;

        /// <summary>
        /// This is kept separately from availableTimes, and the class never derives one count from
        /// the other.
        /// </summary>
        private int? _buyAvailableTimes;

        private DateTime? _createdDatetime;

        /// <summary>
        /// This is a nullable link to the customer's pass product, and nothing here checks that it
        /// refers to an existing record.
        /// </summary>
        private long? _customerPassProductUid;

        /// <summary>
        /// Both id and uid exist and both are nullable, and the class does not relate them or
        /// require either to be set.
        /// </summary>
        private long? _id;

        private long? _passProductUid;

        private long? _productUid;

        private DateTime? _updatedDatetime;

        private long? _userId;

        public virtual long? uid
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

        public virtual int? availableTimes
        {
            get
            {
                return _availableTimes;
            }
            set
            {
                _availableTimes = value;
            }
        }

        public virtual int? buyAvailableTimes
        {
            get
            {
                return _buyAvailableTimes;
            }
            set
            {
                _buyAvailableTimes = value;
            }
        }


        public virtual DateTime? createdDatetime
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


        public virtual long? customerPassProductUid
        {
            get
            {
                return _customerPassProductUid;
            }
            set
            {
                _customerPassProductUid = value;
            }
        }


        public virtual long? id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }


        public virtual long? passProductUid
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

        public virtual long? productUid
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

        public virtual long? userId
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
    }
}
