/*
 * Holds one promotion rule as a property bag deriving from Entity. The other promotion entities
 * point to it through promotionRuleUid. It stores the type and name, the enable and channel flags,
 * the active date range, and a cron expression with excluded dates. It also carries an optional
 * coupon link, discount limits, links to a shopping-card rule, payment methods, modes and usage
 * limits. uid is tagged UniqueField. No accessor checks any value, and strings such as the cron
 * expression are stored unparsed.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 促销规则
    /// </summary>
    public class SyncPromotionRule : Entity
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
        /// Free-form string; the class does not restrict which type names are allowed.
        /// </summary>
        private string _type;

        /// <summary>
        /// 优惠类型
        /// </summary>
        public virtual string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Int flag; any integer is accepted and it defaults to 0.
        /// </summary>
        private int _enable;

        /// <summary>
        /// 启用
        /// </summary>
        public virtual int enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private string _name;

        /// <summary>
        /// 促销规则名称
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// startDatetime and endDatetime are independent nullable values; their order is not
        /// checked.
        /// </summary>
        private System.DateTime? _startDatetime;

        /// <summary>
        /// 启用开始日期
        /// </summary>
        public virtual System.DateTime? startDatetime
        {
            get { return _startDatetime; }
            set { _startDatetime = value; }
        }

        private System.DateTime? _endDatetime;

        /// <summary>
        /// 启用截至日期
        /// </summary>
        public virtual System.DateTime? endDatetime
        {
            get { return _endDatetime; }
            set { _endDatetime = value; }
        }

        /// <summary>
        /// Nullable, unlike the non-nullable promotionRuleUid fields that refer to it from other
        /// entities.
        /// </summary>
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
        /// forRShop, forEShop and forCustomer are int flags that default to 0 and are never
        /// range-checked.
        /// </summary>
        private int _forRShop;

        /// <summary>
        /// 适用于门店
        /// </summary>
        public virtual int forRShop
        {
            get { return _forRShop; }
            set { _forRShop = value; }
        }

        private int _forEShop;

        /// <summary>
        /// 适用电商
        /// </summary>
        public virtual int forEShop
        {
            get { return _forEShop; }
            set { _forEShop = value; }
        }

        /// <summary>
        /// Nullable link to a coupon by its uid; null means the rule has no coupon.
        /// </summary>
        private long? _promotionCouponUid;

        /// <summary>
        /// 优惠券UID
        /// </summary>
        public virtual long? promotionCouponUid
        {
            get { return _promotionCouponUid; }
            set { _promotionCouponUid = value; }
        }

        private int _forCustomer;

        /// <summary>
        /// 适用于客户
        /// </summary>
        public virtual int forCustomer
        {
            get { return _forCustomer; }
            set { _forCustomer = value; }
        }

        private int _enjoyCustomerDiscount;

        /// <summary>
        /// 享受客户折扣
        /// </summary>
        public virtual int enjoyCustomerDiscount
        {
            get { return _enjoyCustomerDiscount; }
            set { _enjoyCustomerDiscount = value; }
        }

        /// <summary>
        /// Kept as a raw string; nothing in this class parses or validates the expression.
        /// </summary>
        private string _cronExpression;

        /// <summary>
        /// cron表达式
        /// </summary>
        public virtual string cronExpression
        {
            get { return _cronExpression; }
            set { _cronExpression = value; }
        }

        /// <summary>
        /// Raw string; any list format is kept as given.
        /// </summary>
        private string _excludeDateTime;

        /// <summary>
        /// 排除日期
        /// </summary>
        public virtual string excludeDateTime
        {
            get { return _excludeDateTime; }
            set { _excludeDateTime = value; }
        }

        /// <summary>
        /// Decimal, so a fractional limit such as 2.5 is allowed; null means no value was set.
        /// </summary>
        private decimal? _maxDiscountableQuantity;

        /// <summary>
        /// 最大可折扣数量限制
        /// </summary>
        public virtual decimal? maxDiscountableQuantity
        {
            get { return _maxDiscountableQuantity; }
            set { _maxDiscountableQuantity = value; }
        }

        /// <summary>
        /// A short? rather than the int used by the other flags, so values must fit in the short
        /// range.
        /// </summary>
        private short? _discountHighPriceProductFirst;

        /// <summary>
        /// 高价优先原则（高价优先选择折扣商品）
        /// </summary>
        public virtual short? discountHighPriceProductFirst
        {
            get { return _discountHighPriceProductFirst; }
            set { _discountHighPriceProductFirst = value; }
        }

        /// <summary>
        /// From here on, useType through paymethods are non-virtual, so a derived type cannot
        /// override their accessors; modes is virtual again.
        /// </summary>
        private int? _useType;

        /// <summary>
        /// 使用类型
        /// </summary>
        public int? useType
        {
            get { return _useType; }
            set { _useType = value; }
        }

        /// <summary>
        /// shoppingCardRuleUserId and shoppingCardRuleUid are both nullable and set independently;
        /// nothing requires them to be set together.
        /// </summary>
        private int? _shoppingCardRuleUserId;

        /// <summary>
        /// 购物卡规则所属用户
        /// </summary>
        public int? shoppingCardRuleUserId
        {
            get { return _shoppingCardRuleUserId; }
            set { _shoppingCardRuleUserId = value; }
        }

        private long? _shoppingCardRuleUid;

        /// <summary>
        /// 购物卡规则UID
        /// </summary>
        public long? shoppingCardRuleUid
        {
            get { return _shoppingCardRuleUid; }
            set { _shoppingCardRuleUid = value; }
        }

        /// <summary>
        /// Nullable ordering value; this class does no sorting itself.
        /// </summary>
        private int? _sortValue;

        /// <summary>
        /// 排序值
        /// </summary>
        public int? sortValue
        {
            get { return _sortValue; }
            set { _sortValue = value; }
        }

        /// <summary>
        /// Payment methods held as a single string, with no parsing or validation here.
        /// </summary>
        private string _paymethods;

        /// <summary>
        /// 支付方式
        /// </summary>
        public string paymethods
        {
            get { return _paymethods; }
            set { _paymethods = value; }
        }

        private string _modes;

        /// <summary>
        /// 模式
        /// </summary>
        public virtual string modes
        {
            get { return _modes; }
            set { _modes = value; }
        }

        /// <summary>
        /// 每个客户限制次数
        /// </summary>
        public int? customerLimitTimes { get; set; }

        /// <summary>
        /// 是否限制新客户
        /// </summary>
        public int? newCustomerLimitable { get; set; }

        /// <summary>
        /// 使用限制类型
        /// </summary>
        public short? usageLimitType { get; set; }

        /// <summary>
        /// 使用限制次数
        /// </summary>
        public int? usageLimitTimes { get; set; }
    }
}
