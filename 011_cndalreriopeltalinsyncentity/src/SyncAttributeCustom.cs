/*
 * Holds four custom attribute strings for a userId, as virtual properties over private fields,
 * with no behaviour. The four slots are separate members rather than a collection, so adding a
 * fifth means adding a new field and property.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncAttributeCustom object for NHibernate mapped table '_product_attribute_custom'.
    /// </summary>
    public class SyncAttributeCustom : Entity
    {
        #region Private Fields

        /// <summary>
        /// userId is a non-nullable int here, so an unset value reads as 0.
        /// </summary>
        private int _userId;
        /// <summary>
        /// Each slot may be null independently; nothing fills or orders them.
        /// </summary>
        private string _attribute1;
        private string _attribute2;
        private string _attribute3;
        private string _attribute4;

        #endregion
        #region Public Properties

        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public virtual string attribute1
        {
            get { return _attribute1; }
            set { _attribute1 = value; }
        }

        public virtual string attribute2
        {
            get { return _attribute2; }
            set { _attribute2 = value; }
        }

        public virtual string attribute3
        {
            get { return _attribute3; }
            set { _attribute3 = value; }
        }

        public virtual string attribute4
        {
            get { return _attribute4; }
            set { _attribute4 = value; }
        }

        #endregion
    }
}
