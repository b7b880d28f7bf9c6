/*
 * Holds one cash coupon rule: its name and amount, the period the rule runs, how long an issued
 * coupon stays usable, channel flags, issue and use counts, and sale settings. Each value sits in
 * a private field behind a virtual property that only reads or writes it. Nothing here computes
 * validity, remaining stock or price. Only uid is tagged UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// SyncCashCouponRule object for NHibernate mapped table '_pmt_cashcoupon_rule'.
    /// </summary>
    public class SyncCashCouponRule: Entity
    {
        #region Private Fields
        
        /// <summary>
        /// userId and uid are non-nullable longs, so an unset rule reads as 0 for both.
        /// </summary>
        private long _userId;
        private long _uid;
        private short _cashType;
        private string _name;
        private decimal _cashAmount;
        /// <summary>
        /// _startDatetime is required while _endDatetime is nullable, so a rule can have a start
        /// with no stated end; _avaliableBeginTime and _avaliableEndTime follow the same pattern.
        /// </summary>
        private DateTime _startDatetime;
        private DateTime? _endDatetime;
        /// <summary>
        /// _avaliableType sits beside both a fixed window (begin and end time) and a day count, and
        /// the class holds all of them without choosing between them.
        /// </summary>
        private int _avaliableType;
        private DateTime _avaliableBeginTime;
        private DateTime? _avaliableEndTime;
        /// <summary>
        /// _avaliableDays is nullable, so null is distinct from 0 days.
        /// </summary>
        private int? _avaliableDays;
        private short _enable;
        private string _description;
        private string _defaultImagePath;
        private short? _forRShop;
        private short? _forEShop;
        /// <summary>
        /// createdQuantity and usedQuantity are separate nullable counts and nothing derives a
        /// remainder from them; with C# lifted arithmetic, 100 - null yields null rather than 100.
        /// </summary>
        private int? _createdQuantity;
        private int? _usedQuantity;
        private int? _stackableQuantity;
        /// <summary>
        /// usageLimitInCreated, salable and the two shop flags above are nullable shorts, so each
        /// can be null, 0 or any other short value.
        /// </summary>
        private short? _usageLimitInCreated;
        private short? _salable;
        /// <summary>
        /// sellingPrice is independent of cashAmount, so a coupon worth 50 can carry a selling
        /// price of 45, or none at all when null.
        /// </summary>
        private decimal? _sellingPrice;
        private long? _promotionProductSelectionRuleUid;

        #endregion
        #region Public Properties
            
        
        public virtual long userId
        {
            get { return _userId; }
            set {  _userId = value; }
        }
        /// <summary>
        /// uid is the one member tagged UniqueField, written here with its full namespace.
        /// </summary>
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public virtual long uid
        {
            get { return _uid; }
            set {  _uid = value; }
        }
        		 
        public virtual short cashType
        {
            get { return _cashType; }
            set {  _cashType = value; }
        }
        		 
        public virtual string name
        {
            get { return _name; }
            set {  _name = value; }
        }
        		 
        public virtual DateTime startDatetime
        {
            get { return _startDatetime; }
            set {  _startDatetime = value; }
        }
        		 
        public virtual DateTime? endDatetime
        {
            get { return _endDatetime; }
            set {  _endDatetime = value; }
        }
        		 
        /// <summary>
        /// cashAmount is a non-nullable decimal, so an unset rule reads as 0.
        /// </summary>
        public virtual decimal cashAmount
        {
            get { return _cashAmount; }
            set {  _cashAmount = value; }
        }
        		 
        public virtual int avaliableType
        {
            get { return _avaliableType; }
            set {  _avaliableType = value; }
        }
        		 
        public virtual DateTime avaliableBeginTime
        {
            get { return _avaliableBeginTime; }
            set {  _avaliableBeginTime = value; }
        }
        		 
        public virtual DateTime? avaliableEndTime
        {
            get { return _avaliableEndTime; }
            set {  _avaliableEndTime = value; }
        }
        		 
        public virtual int? avaliableDays
        {
            get { return _avaliableDays; }
            set {  _avaliableDays = value; }
        }
        		 
        /// <summary>
        /// enable is a short flag rather than a bool, so values other than 0 and 1 are stored as
        /// given.
        /// </summary>
        public virtual short enable
        {
            get { return _enable; }
            set {  _enable = value; }
        }
        		 
        public virtual string description
        {
            get { return _description; }
            set {  _description = value; }
        }
        		 
        public virtual string defaultImagePath
        {
            get { return _defaultImagePath; }
            set {  _defaultImagePath = value; }
        }
        		 
        public virtual short? forRShop
        {
            get { return _forRShop; }
            set {  _forRShop = value; }
        }
        		 
        public virtual short? forEShop
        {
            get { return _forEShop; }
            set {  _forEShop = value; }
        }
        		 
        public virtual int? createdQuantity
        {
            get { return _createdQuantity; }
            set {  _createdQuantity = value; }
        }
        		 
        public virtual int? usedQuantity
        {
            get { return _usedQuantity; }
            set {  _usedQuantity = value; }
        }
        		 
        public virtual int? stackableQuantity
        {
            get { return _stackableQuantity; }
            set {  _stackableQuantity = value; }
        }
        		 
        public virtual short? usageLimitInCreated
        {
            get { return _usageLimitInCreated; }
            set {  _usageLimitInCreated = value; }
        }
        		 
        public virtual short? salable
        {
            get { return _salable; }
            set {  _salable = value; }
        }
        		 
        public virtual decimal? sellingPrice
        {
            get { return _sellingPrice; }
            set {  _sellingPrice = value; }
        }
        		 
        /// <summary>
        /// Optional link; null means no selection rule uid is set.
        /// </summary>
        public virtual long? promotionProductSelectionRuleUid
        {
            get { return _promotionProductSelectionRuleUid; }
            set {  _promotionProductSelectionRuleUid = value; }
        }
        
        #endregion
    }
}
