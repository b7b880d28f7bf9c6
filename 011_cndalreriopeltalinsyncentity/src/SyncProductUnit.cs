/*
 * Holds one unit of measure for an account: a uid marked UniqueField, the unit's name and a
 * non-nullable int enable flag, so a unit whose flag is never set reads enable 0.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 商品单位
    /// 
    public class SyncProductUnit : Entity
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

        /// <summary>
        /// Unchecked text; duplicates and null are not rejected here.
        /// </summary>
        private string _name;
        /// 
        /// 单位名称
        /// 
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _enable;
        /// 
        /// 是否可用
        /// 
        public virtual int enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }
}
