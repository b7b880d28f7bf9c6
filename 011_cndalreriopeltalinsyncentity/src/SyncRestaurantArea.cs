/*
 * Describes one restaurant area as a property bag deriving from Entity. It holds an owner, a name,
 * a type and a sort number, plus a printer flag for table swaps and a seating fee name. uid is
 * tagged UniqueField; tables refer to an area through restaurantAreaUid.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 餐厅区域
    /// </summary>
    public class SyncRestaurantArea : Entity
    {
        private int _userId;

        /// <summary>
        /// 所属用户
        /// </summary>
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Non-nullable, so an area never assigned an id has uid 0.
        /// </summary>
        private long _uid;

        /// <summary>
        /// 唯一标识符
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _name;

        /// <summary>
        /// 区域名称
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// short? values, so anything stored must fit in the short range.
        /// </summary>
        private short? _areaType;

        /// <summary>
        /// 区域类型
        /// </summary>
        public virtual short? areaType
        {
            get { return _areaType; }
            set { _areaType = value; }
        }

        /// <summary>
        /// Ordering value only; the class does no sorting.
        /// </summary>
        private short? _sortNo;

        /// <summary>
        /// 排序序号
        /// </summary>
        public virtual short? sortNo
        {
            get { return _sortNo; }
            set { _sortNo = value; }
        }

        /// <summary>
        /// 换桌时是否切换打印机
        /// </summary>
        public int? swapTableEnablePrinter { get; set; }

        /// <summary>
        /// 座位费名
        /// </summary>
        public string seatingFeeName { get; set; }
    }
}
