/*
 * Holds a product request template with its quantity type, reminder settings, enable flag and
 * timestamps. Both userId and uid are tagged UniqueField. Most public properties are virtual and
 * forward to private auto-properties, so each value passes through two accessors. userId,
 * expectArriveDay and targetUserName keep their own compiler-generated storage, and
 * productFilterType is neither virtual nor forwarded.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductRequestTemplate : Entity
    {
        /// <summary>
        /// These private members are auto-properties, not fields. The public properties below read
        /// and write them, and nothing else in the class touches them.
        /// </summary>
        private long _uid { get; set; }
        private string _name { get; set; }
        private short? _requestQuantityType { get; set; }
        private string _referParameters { get; set; }
        private short? _remindCycleType { get; set; }
        /// <summary>
        /// remindCycleValue and remindTime are stored as strings; this class does not parse them or
        /// check them against remindCycleType.
        /// </summary>
        private string _remindCycleValue { get; set; }
        private string _remindTime { get; set; }
        /// <summary>
        /// enable is a non-nullable short, so an unset template reports 0.
        /// </summary>
        private short _enable { get; set; }
        private DateTime _createdDatetime { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable and read DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _updateDatetime { get; set; }
        private int? _productNum { get; set; }

        [UniqueField]
        public virtual long userId
        {
            get;
            set;
        }
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual short? requestQuantityType
        {
            get { return _requestQuantityType; }
            set { _requestQuantityType = value; }
        }

        public virtual int? expectArriveDay { get; set; }

        public virtual string referParameters
        {
            get { return _referParameters; }
            set { _referParameters = value; }
        }

        public virtual short? remindCycleType
        {
            get { return _remindCycleType; }
            set { _remindCycleType = value; }
        }

        public virtual string remindCycleValue
        {
            get { return _remindCycleValue; }
            set { _remindCycleValue = value; }
        }

        public virtual string remindTime
        {
            get { return _remindTime; }
            set { _remindTime = value; }
        }

        public virtual short enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public virtual DateTime createdDatetime
        {
            get { return _createdDatetime; }
            set { _createdDatetime = value; }
        }

        public virtual DateTime updateDatetime
        {
            get { return _updateDatetime; }
            set { _updateDatetime = value; }
        }

        public virtual int? productNum
        {
            get { return _productNum; }
            set { _productNum = value; }
        }

        public virtual string targetUserName
        {
            get;
            set;
        }

        public short? productFilterType { get; set; }
    }
}
