/*
 * Describes a named group of product attribute options for an account. It holds a uid marked
 * UniqueField, a name and display name, a single- or multi-select type, a discount flag, a sort
 * value and bounds on how many options may be picked.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 商品属性选择包
    /// 
    public class SyncProductAttributePackage : Entity
    {
        private int _userId;
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _uid;
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _packageName;
        /// 
        /// 包名
        /// 
        public virtual string packageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        /// <summary>
        /// Non-nullable, so a package that never had it set reads 0, which cannot be told apart
        /// from the documented single-select value.
        /// </summary>
        private int _packageType;
        /// 
        /// 0:单选,1:多选
        /// 
        public virtual int packageType
        {
            get { return _packageType; }
            set { _packageType = value; }
        }

        private int? _enjoyDiscount;
        /// 
        /// 是否享受折扣
        /// 
        public virtual int? enjoyDiscount
        {
            get { return _enjoyDiscount; }
            set { _enjoyDiscount = value; }
        }

        /// <summary>
        /// A string, so if it is compared as text, "10" orders before "9".
        /// </summary>
        private string _sortValue;
        /// 
        /// 排序规则
        /// 
        public virtual string sortValue
        {
            get { return _sortValue; }
            set { _sortValue = value; }
        }
        /// 
        /// 属性包展示名称
        /// 
        public string packageDisplayName { get; set; }
        /// 
        /// 可选属性项个数上限
        /// 
        public long? maxTastes { get; set; }
        /// 
        /// 可选属性项个数下限
        /// 
        public long? minTastes { get; set; }

    }
}
