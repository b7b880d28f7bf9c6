/*
 * Holds one discard reason for an account: a uid marked UniqueField, the reason text and an enable
 * flag, all as plain properties.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 报损原因
    /// 
    public class SyncDiscardReason : Entity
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

        private string _detail;
        /// 
        /// 报损原因
        /// 
        public string detail
        {
            get { return _detail; }
            set { _detail = value; }
        }

        /// <summary>
        /// A non-nullable int, so a reason that never had it set reads 0.
        /// </summary>
        public int enable { get; set; }
    }
}
