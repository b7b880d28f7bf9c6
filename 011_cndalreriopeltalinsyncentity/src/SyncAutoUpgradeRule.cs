/*
 * Holds one automatic level rule for a category: an upgrade type and value, an optional day count,
 * and optional degrade settings. The properties are non-virtual wrappers over private fields,
 * declared in a different order from the fields. The exception is upgradeLevelIndex, an
 * auto-property with no field in the list. Nothing in the class checks how the upgrade and degrade
 * settings relate.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncAutoUpgradeRule object for NHibernate mapped table '_pmt_auto_upgrade_rule'.
    /// </summary>
    public class SyncAutoUpgradeRule : Entity 
    {
        #region Private Fields
        
        private long _userId;
        private long _categoryUid;
        private long _upgradeType;
        /// <summary>
        /// _value is a non-nullable decimal, so an unset rule reads as 0, while the degrade fields
        /// below are nullable and stay null when nothing is set.
        /// </summary>
        private decimal _value;
        private System.Nullable<long> _days;
        private System.Nullable<long> _degradeType;
        /// <summary>
        /// _degradeToValue is long? while _degradeValue is decimal?, so 3.5 fits _degradeValue but
        /// would not fit _degradeToValue.
        /// </summary>
        private System.Nullable<long> _degradeToValue;
        private System.Nullable<decimal> _degradeValue;
        
        #endregion
        #region Public Properties

        public System.Nullable<int> upgradeLevelIndex { get; set; }
        
        public System.Nullable<long> degradeToValue
        {
            get { return _degradeToValue; }
            set { _degradeToValue = value; }
        }
        
        public System.Nullable<long> degradeType
        {
            get { return _degradeType; }
            set { _degradeType = value; }
        }
        
        public System.Nullable<long> days
        {
            get { return _days; }
            set { _days = value; }
        }
        
        /// <summary>
        /// Because the property is named value, inside its setter the word value means the implicit
        /// setter argument; the assignment works because the field is named _value.
        /// </summary>
        public decimal value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        public long upgradeType
        {
            get { return _upgradeType; }
            set { _upgradeType = value; }
        }
        
        public long categoryUid
        {
            get { return _categoryUid; }
            set { _categoryUid = value; }
        }
        
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        
        public System.Nullable<decimal> degradeValue
        {
            get { return _degradeValue; }
            set { _degradeValue = value; }
        }
        
        #endregion
    }
}
