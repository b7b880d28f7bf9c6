/*
 * Describes one restaurant table as a property bag deriving from Entity. It holds the number and
 * name, an enable flag, created and updated timestamps, and the area it belongs to. It also stores
 * an order value, the seat count, a type, and a seating fee with a minimum-spend limit. uid is
 * tagged UniqueField. Every value type here is nullable.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 餐厅桌台
    /// </summary>
    public class SyncRestaurantTable : Entity
    {
        /// <summary>
        /// Nullable here, unlike userId on the area and promotion entities, so a table may have no
        /// owner set.
        /// </summary>
        private int? _userId;

        /// <summary>
        /// 所属用户
        /// </summary>
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// A string rather than a number, so a value like "007" keeps its leading zeros.
        /// </summary>
        private string _number;

        /// <summary>
        /// 桌台编号
        /// </summary>
        public virtual string number
        {
            get { return _number; }
            set { _number = value; }
        }

        private string _name;

        /// <summary>
        /// 桌台名称
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int? _enable;

        /// <summary>
        /// 启用
        /// </summary>
        public virtual int? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// Plain settable values; no accessor stamps the current time on create or update.
        /// </summary>
        private DateTime? _createdDatetime;

        /// <summary>
        /// 创建日期时间
        /// </summary>
        public virtual DateTime? createdDatetime
        {
            get { return _createdDatetime; }
            set { _createdDatetime = value; }
        }

        private DateTime? _updatedDatetime;

        /// <summary>
        /// 修改日期
        /// </summary>
        public virtual DateTime? updatedDatetime
        {
            get { return _updatedDatetime; }
            set { _updatedDatetime = value; }
        }

        private long? _uid;

        /// <summary>
        /// 唯一标识符
        /// </summary>
        [UniqueField]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Nullable link to an area's uid; null means no area, and existence is not checked here.
        /// </summary>
        private long? _restaurantAreaUid;

        /// <summary>
        /// 所属餐厅区域
        /// </summary>
        public virtual long? restaurantAreaUid
        {
            get { return _restaurantAreaUid; }
            set { _restaurantAreaUid = value; }
        }

        private int? _tableOrder;

        /// <summary>
        /// 序号
        /// </summary>
        public virtual int? tableOrder
        {
            get { return _tableOrder; }
            set { _tableOrder = value; }
        }

        private int? _seatingQuantity;

        /// <summary>
        /// 座位数量
        /// </summary>
        public virtual int? seatingQuantity
        {
            get { return _seatingQuantity; }
            set { _seatingQuantity = value; }
        }

        private short? _tableType;

        /// <summary>
        /// 桌台类型
        /// </summary>
        public virtual short? tableType
        {
            get { return _tableType; }
            set { _tableType = value; }
        }

        /// <summary>
        /// Non-virtual, unlike the other properties of this class, so a derived type cannot
        /// override it.
        /// </summary>
        private decimal? _seatingFee;

        /// <summary>
        /// 座位费
        /// </summary>
        public decimal? seatingFee
        {
            get { return _seatingFee; }
            set { _seatingFee = value; }
        }

        /// <summary>
        /// Decimal kept apart from seatingFee; the class does not compare the two.
        /// </summary>
        private decimal? _seatingMinFeeLimit;

        /// <summary>
        /// 座位费最低消费限额
        /// </summary>
        public virtual decimal? seatingMinFeeLimit
        {
            get { return _seatingMinFeeLimit; }
            set { _seatingMinFeeLimit = value; }
        }
    }
}
