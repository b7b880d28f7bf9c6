/*
 * Holds the printer assignment for one product category under a userId. printerUids and
 * printerSetting are single strings, so any list or structure inside them is parsed elsewhere. The
 * properties are non-virtual wrappers over private fields, with no checks.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncCategoryPrinter object for NHibernate mapped table '_client_category_printer'.
    /// </summary>
    public class SyncCategoryPrinter : Entity
    {
        #region Private Fields

        private long _userId;
        private long _categoryUid;
        /// <summary>
        /// printerUids is one string, not a collection of ids, so it can be null or empty.
        /// </summary>
        private string _printerUids;
        private string _printerSetting;

        #endregion
		#region Public Properties

        /// <summary>
        /// userId and categoryUid are non-nullable longs and read as 0 when unset.
        /// </summary>
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public long categoryUid
        {
            get { return _categoryUid; }
            set { _categoryUid = value; }
        }

        public string printerUids
        {
            get { return _printerUids; }
            set { _printerUids = value; }
        }

        public string printerSetting
        {
            get { return _printerSetting; }
            set { _printerSetting = value; }
        }

        #endregion
    }
}
