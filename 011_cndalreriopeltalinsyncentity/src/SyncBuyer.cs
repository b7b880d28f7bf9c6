/*
 * Holds one buyer record as get/set properties over private fields, with no logic beyond storing
 * and returning values. Every property is virtual and none carries the UniqueField attribute, so
 * nothing in this class is tagged as a key. Ids and codes are plain longs and strings. Optional
 * values use nullable types, so an absent value stays distinct from zero.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncBuyer : Entity
    {
        /// <summary>
        /// The three leading ids are non-nullable longs, so an unset instance reports 0 for each
        /// rather than null.
        /// </summary>
        private long _userId;
        private long _uid;
        private long _buyerUserId;
        private string _buyerOpenId;
        /// <summary>
        /// Nullable, so a buyer with no category keeps null here, which a caller can tell apart
        /// from a category uid of 0.
        /// </summary>
        private long? _buyerCategoryUid;
        private string _buyerName;
        private string _number;
        private string _address;
        private string _zipcode;
        private string _tel;
        private string _fax;
        /// <summary>
        /// The two contract dates are set independently. Neither setter looks at the other, so any
        /// pair is stored as given, including an end before the start or one side null.
        /// </summary>
        private DateTime? _contractStart;
        private DateTime? _contractEnd;
        /// <summary>
        /// Nullable long, so an unset warehouse reads as null rather than 0.
        /// </summary>
        private long? _warehouseId;
        private string _shipMethod;
        private string _remarks;
        /// <summary>
        /// Status is an int? stored as given; this class checks no range of codes.
        /// </summary>
        private int? _status;

        /// <summary>
        /// Each accessor only reads or writes its backing field, so the property and the field
        /// always hold the same value.
        /// </summary>
        public virtual long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        public virtual long buyerUserId
        {
            get { return _buyerUserId; }
            set { _buyerUserId = value; }
        }
        public virtual string buyerOpenId
        {
            get { return _buyerOpenId; }
            set { _buyerOpenId = value; }
        }
        public virtual long? buyerCategoryUid
        {
            get { return _buyerCategoryUid; }
            set { _buyerCategoryUid = value; }
        }
        public virtual string buyerName
        {
            get { return _buyerName; }
            set { _buyerName = value; }
        }
        public virtual string number
        {
            get { return _number; }
            set { _number = value; }
        }
        public virtual string address
        {
            get { return _address; }
            set { _address = value; }
        }
        public virtual string zipcode
        {
            get { return _zipcode; }
            set { _zipcode = value; }
        }
        public virtual string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        public virtual string fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        public virtual DateTime? contractStart
        {
            get { return _contractStart; }
            set { _contractStart = value; }
        }
        public virtual DateTime? contractEnd
        {
            get { return _contractEnd; }
            set { _contractEnd = value; }
        }
        public virtual long? warehouseId
        {
            get { return _warehouseId; }
            set { _warehouseId = value; }
        }
        public virtual string shipMethod
        {
            get { return _shipMethod; }
            set { _shipMethod = value; }
        }
        public virtual string remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }
        public virtual int? status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
