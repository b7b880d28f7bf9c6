/*
 * Holds one coupon setup as a plain property bag deriving from Entity. It covers the owner, the
 * enable flag, validity dates and daily time windows, code settings, and the counters and limits
 * for printing, selling and claiming. No accessor has logic: each one reads or writes its backing
 * field or auto-property. Nothing checks ranges, the order of dates, or that counters stay under
 * their limits. uid is the one property tagged with the UniqueField attribute from the mapping
 * namespace. Most members are nullable and read null when unset; userId, enable, uid and the two
 * printing-requirement flags are non-nullable and default to 0.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 优惠券设置
    /// </summary>
    public class SyncPromotionCoupon:Entity
    {
        /// <summary>
        /// Non-nullable, so a coupon built without setting it reports owner 0 rather than null.
        /// </summary>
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
        /// Kept as an int rather than a bool, so any integer is accepted; this class does not turn
        /// it into on or off itself.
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
        /// 优惠券名称
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// startDate and endDate are independent nullable values; nothing here requires either to
        /// be set or startDate to come before endDate.
        /// </summary>
        private System.DateTime? _startDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        public virtual System.DateTime? startDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private System.DateTime? _endDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        public virtual System.DateTime? endDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// Time-of-day window stored apart from the date range above. Both ends are nullable and
        /// never compared, so a pair such as 22:00 and 02:00 is kept exactly as given.
        /// </summary>
        private System.TimeSpan? _avaliableBeginTime;
        /// <summary>
        /// 可用起始时间
        /// </summary>
        public virtual System.TimeSpan? avaliableBeginTime
        {
            get { return _avaliableBeginTime; }
            set { _avaliableBeginTime = value; }
        }

        private System.TimeSpan? _avaliableEndTime;
        /// <summary>
        /// 可用截至时间
        /// </summary>
        public virtual System.TimeSpan? avaliableEndTime
        {
            get { return _avaliableEndTime; }
            set { _avaliableEndTime = value; }
        }

        /// <summary>
        /// The only member of this class tagged UniqueField. Being a non-nullable long, an unset
        /// coupon carries uid 0 rather than null.
        /// </summary>
        private long _uid;
        /// <summary>
        /// 优惠券设置唯一标识符
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _description;
        /// <summary>
        /// 优惠券描述
        /// </summary>
        public virtual string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Nullable, so null (unset) stays distinct from 0; no code here relates it to
        /// createdQuantity or usedQuantity.
        /// </summary>
        private int? _avaliableQuantity;
        /// <summary>
        /// 可用数量
        /// </summary>
        public virtual int? avaliableQuantity
        {
            get { return _avaliableQuantity; }
            set { _avaliableQuantity = value; }
        }

        /// <summary>
        /// Like enable, an int flag with no range check and a default of 0 when never set.
        /// </summary>
        private int _printingRequireCustomer;
        /// <summary>
        /// 优惠券印刷时是否要求客户
        /// </summary>
        public virtual int printingRequireCustomer
        {
            get { return _printingRequireCustomer; }
            set { _printingRequireCustomer = value; }
        }

        private int _printingRequireAmount;
        /// <summary>
        /// 优惠券印刷时是否要求输入金额
        /// </summary>
        public virtual int printingRequireAmount
        {
            get { return _printingRequireAmount; }

            set { _printingRequireAmount = value; }
        }

        /// <summary>
        /// No range check, so 0, a negative number or null are all stored as given.
        /// </summary>
        private int? _codeLength;
        /// <summary>
        /// 优惠券码长度
        /// </summary>
        public virtual int? codeLength
        {
            get { return _codeLength; }
            set { _codeLength = value; }
        }

        /// <summary>
        /// A decimal keeps money amounts exact, for example 0.1 plus 0.2 is exactly 0.3, unlike
        /// double.
        /// </summary>
        private decimal? _requiredAmount;
        /// <summary>
        /// 要求金额
        /// </summary>
        public virtual decimal? requiredAmount
        {
            get { return _requiredAmount; }
            set { _requiredAmount = value; }
        }

        private string _couponTemplate;
        /// <summary>
        /// 优惠券模板
        /// </summary>
        public virtual string couponTemplate
        {
            get { return _couponTemplate; }
            set { _couponTemplate = value; }
        }

        /// <summary>
        /// createdQuantity and usedQuantity are plain settable values; nothing here increments them
        /// or keeps usedQuantity at or below createdQuantity.
        /// </summary>
        private int? _createdQuantity;
        /// <summary>
        /// 优惠券已制作数量
        /// </summary>
        public virtual int? createdQuantity
        {
            get { return _createdQuantity; }
            set { _createdQuantity = value; }
        }

        private int? _usedQuantity;
        /// <summary>
        /// 优惠券已使用数量
        /// </summary>
        public virtual int? usedQuantity
        {
            get { return _usedQuantity; }
            set { _usedQuantity = value; }
        }

        /// <summary>
        /// Nullable int with no accessor logic; unset reads as null.
        /// </summary>
        private int? _canUseJustInTime;
        public virtual int? canUseJustInTime
        {
            get { return _canUseJustInTime; }
            set { _canUseJustInTime = value; }
        }

        /// <summary>
        /// beginDays and avaliableDays are day counts kept apart from startDate and endDate; this
        /// class never combines them into an actual date.
        /// </summary>
        private int? _beginDays;
        /// <summary>
        /// 获取后开始可用的天数
        /// </summary>
        public virtual int? beginDays
        {
            get { return _beginDays; }
            set { _beginDays = value; }
        }

        private int? _avaliableDays;
        /// <summary>
        /// 可用天数
        /// </summary>
        public virtual int? avaliableDays
        {
            get { return _avaliableDays; }
            set { _avaliableDays = value; }
        }

        /// <summary>
        /// As with the other yes/no settings that follow, an int? allows null as well as any
        /// integer, so unset and 0 can be told apart.
        /// </summary>
        private int? _printable;
        /// <summary>
        /// 优惠券是否可以被印刷
        /// </summary>
        public virtual int? printable
        {
            get { return _printable; }
            set { _printable = value; }
        }

        private int? _salable;
        /// <summary>
        /// 优惠券是否可以被销售
        /// </summary>
        public virtual int? salable
        {
            get { return _salable; }
            set { _salable = value; }
        }

        private int? _clientSalable;
        /// <summary>
        /// 优惠券是否可在收银端销售
        /// </summary>
        public virtual int? clientSalable
        {
            get { return _clientSalable; }
            set { _clientSalable = value; }
        }

        /// <summary>
        /// Not tied to salable here: a price can be stored whether or not salable is set.
        /// </summary>
        private decimal? _sellingPrice;
        /// <summary>
        /// 如果优惠券可以被销售，这里是其单价
        /// </summary>
        public virtual decimal? sellingPrice
        {
            get { return _sellingPrice; }
            set { _sellingPrice = value; }
        }

        private int? _sellQuantity;
        /// <summary>
        /// 如果优惠券可以被销售，这里是可以销售的数量
        /// </summary>
        public virtual int? sellQuantity
        {
            get { return _sellQuantity; }
            set { _sellQuantity = value; }
        }

        /// <summary>
        /// Not compared against sellQuantity or sellPersonLimit; any count, even one above them, is
        /// accepted.
        /// </summary>
        private int? _soldQuantity;
        /// <summary>
        /// 已销售数量
        /// </summary>
        public virtual int? soldQuantity
        {
            get { return _soldQuantity; }
            set { _soldQuantity = value; }
        }

        private int? _sellPersonLimit;
        /// <summary>
        /// 每个客户购买数量限制
        /// </summary>
        public virtual int? sellPersonLimit
        {
            get { return _sellPersonLimit; }
            set { _sellPersonLimit = value; }
        }

        private int? _getable;
        /// <summary>
        /// 优惠券是否可以被客户领取
        /// </summary>
        public virtual int? getable
        {
            get { return _getable; }
            set { _getable = value; }
        }

        private int? _getQuantity;
        /// <summary>
        /// 可领取数量
        /// </summary>
        public virtual int? getQuantity
        {
            get { return _getQuantity; }
            set { _getQuantity = value; }
        }

        /// <summary>
        /// Not compared against getQuantity or getPersonLimit; the class only stores the number.
        /// </summary>
        private int? _gotQuantity;
        /// <summary>
        /// 已领取数量
        /// </summary>
        public virtual int? gotQuantity
        {
            get { return _gotQuantity; }
            set { _gotQuantity = value; }
        }

        private int? _getPersonLimit;
        /// <summary>
        /// 每个客户领取数量限制
        /// </summary>
        public virtual int? getPersonLimit
        {
            get { return _getPersonLimit; }
            set { _getPersonLimit = value; }
        }

        private string _defaultImagePath;
        /// <summary>
        /// 优惠券默认图片路径
        /// </summary>
        public virtual string defaultImagePath
        {
            get { return _defaultImagePath; }
            set { _defaultImagePath = value; }
        }

        /// <summary>
        /// enableCustomCode and customCode are set independently; a code can be present while the
        /// flag is null or 0.
        /// </summary>
        private int? _enableCustomCode;
        /// <summary>
        /// 是否启用自定义券码
        /// </summary>
        public virtual int? enableCustomCode
        {
            get { return _enableCustomCode; }
            set { _enableCustomCode = value; }
        }

        private string _customCode;
        /// <summary>
        /// 自定义券码
        /// </summary>
        public virtual string customCode
        {
            get { return _customCode; }
            set { _customCode = value; }
        }

        /// <summary>
        /// Nullable int with no accessor logic, like the other flags above.
        /// </summary>
        private int? _ruleAssignedUserCanUse;
        /// <summary>
        /// 规则指定用户可用
        /// </summary>
        public virtual int? ruleAssignedUserCanUse
        {
            get { return _ruleAssignedUserCanUse; }
            set { _ruleAssignedUserCanUse = value; }
        }

        /// <summary>
        /// An int? here, while the rule entity declares its own usageLimitType as short?; values
        /// moving between the two must fit in a short.
        /// </summary>
        private int? _usageLimitType;

        /// <summary>
        /// 使用限制类型
        /// </summary>
        public virtual int? usageLimitType
        {
            get { return _usageLimitType; }
            set { _usageLimitType = value; }
        }

        private int? _usageLimitTimes;

        /// <summary>
        /// 次数限制
        /// </summary>
        public virtual int? usageLimitTimes
        {
            get { return _usageLimitTimes; }
            set { _usageLimitTimes = value; }
        }

        /// <summary>
        /// Unlike the members above, this property and usageLimitAmount are not virtual, so a
        /// derived type cannot override their accessors.
        /// </summary>
        private int? _usageLimitAmountType;

        /// <summary>
        /// 金额限制类型
        /// </summary>
        public int? usageLimitAmountType
        {
            get { return _usageLimitAmountType; }
            set { _usageLimitAmountType = value; }
        }

        /// <summary>
        /// Nullable decimal: null means no amount was set, which is distinct from 0.
        /// </summary>
        private decimal? _usageLimitAmount;

        /// <summary>
        /// 金额限制
        /// </summary>
        public decimal? usageLimitAmount
        {
            get { return _usageLimitAmount; }
            set { _usageLimitAmount = value; }
        }

        /// <summary>
        /// 限制的支付方式
        /// </summary>
        public string payMethodLimit { get; set; }

        /// <summary>
        /// 优惠券的自定义券码分类id
        /// </summary>
        public long? customCodeCategoryUid { get; set; }

        /// <summary>
        /// 优惠券的自定义券码分类所属用户
        /// </summary>
        public int? customCodeCategoryUserId { get; set; }

        /// <summary>
        /// 优惠券的自定义券码分类索引
        /// </summary>
        public int? customCodeCategoryOrderIndex { get; set; }

        /// <summary>
        /// 是否计算领取总数量
        /// </summary>
        public short? countAmountInUse { get; set; }

        /// <summary>
        /// 发放规则类型
        /// </summary>
        public short? couponIncomeType { get; set; }

        /// <summary>
        /// 发放值
        /// </summary>
        public decimal? couponIncomeValue { get; set; }

        /// <summary>
        /// 指定用户可制作券码
        /// </summary>
        public short? assignedUserCanCreateCode { get; set; }

        /// <summary>
        /// 自定义付款方式
        /// </summary>
        public string couponIncomeCustomPaymethod { get; set; }

        /// <summary>
        /// 券码制作开始时间
        /// </summary>
        public System.DateTime? makeStartDate { get; set; }

        /// <summary>
        /// 券码制作截止时间
        /// </summary>
        public System.DateTime? makeEndDate { get; set; }

        /// <summary>
        /// 打印券的商品选择规则id
        /// </summary>
        public long? printingProductSelectionRuleUid { get; set; }

        /// <summary>
        /// 领取表达式
        /// </summary>
        public string getExpression { get; set; }

        /// <summary>
        /// 每个门店领取的数量
        /// </summary>
        public int? getQuantityPerStore { get; set; }

        /// <summary>
        /// 券可领的目标客户
        /// </summary>
        public short? claimableAudience { get; set; }
    }
}
