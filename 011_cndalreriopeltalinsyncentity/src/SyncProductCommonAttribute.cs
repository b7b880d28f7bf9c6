/*
 * Holds one product's common attributes for an account: point rewards, booking and timed billing,
 * stock handling, weighing and barcode scale options, sale quantity limits and a display name.
 * productUid is the member marked both ForeignKey("SyncProduct") and UniqueField. Every other
 * member is an unchecked nullable value, except the non-nullable userId. The earlier members are
 * virtual properties over named fields, and the later ones are plain auto-properties.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductCommonAttribute : Entity
    {
        private int _userId;
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Has no doc comment and is nullable, so it may be left null.
        /// </summary>
        private long? _brandUid;
        public virtual long? brandUid
        {
            get { return _brandUid; }
            set { _brandUid = value; }
        }

        private long? _productUid;
        /// 
        /// 商品uid
        /// 
        [cn.dalrerio.peltalin.sync.mapping.ForeignKey("SyncProduct")]
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long? productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        /// <summary>
        /// Declared decimal? even though it holds a mode code, so any integer code is stored as a
        /// decimal.
        /// </summary>
        private decimal? _rewardPointType;
        /// 
        /// 积分奖励方式（0 按单；1按件）
        /// 
        public virtual decimal? rewardPointType
        {
            get { return _rewardPointType; }
            set { _rewardPointType = value; }
        }

        private decimal? _rewardPoint;
        /// 
        /// 每单奖励的积分  充值赠送百分比
        /// 
        public virtual decimal? rewardPoint
        {
            get { return _rewardPoint; }
            set { _rewardPoint = value; }
        }

        private int? _canAppointed;
        /// 
        /// 是否可预约
        /// 
        public virtual int? canAppointed
        {
            get { return _canAppointed; }
            set { _canAppointed = value; }
        }

        private int? _isTiming;
        /// 
        /// 计时计费
        /// 
        public virtual int? isTiming
        {
            get { return _isTiming; }
            set { _isTiming = value; }
        }

        /// <summary>
        /// Example: with minutesForSalePrice = 15, a 40-minute session spans two full 15-minute
        /// blocks plus 10 minutes. None of the billing arithmetic happens in this class.
        /// </summary>
        private int? _minutesForSalePrice;
        /// 
        /// 几分钟收费一次
        /// 
        public virtual int? minutesForSalePrice
        {
            get { return _minutesForSalePrice; }
            set { _minutesForSalePrice = value; }
        }

        /// <summary>
        /// Independent of minutesForSalePrice; nothing here checks one against the other.
        /// </summary>
        private int? _atLeastMinutes;
        /// 
        /// 至少多少分钟收费一次
        /// 
        public virtual int? atLeastMinutes
        {
            get { return _atLeastMinutes; }
            set { _atLeastMinutes = value; }
        }

        private int? _enableBatch;
        /// 
        /// 支持批次库存
        /// 
        public virtual int? enableBatch
        {
            get { return _enableBatch; }
            set { _enableBatch = value; }
        }

        /// <summary>
        /// int?, so null is a third state alongside the two documented codes.
        /// </summary>
        private int? _stockDeductionType;
        /// 
        /// 库存扣减方式，1:使用商品销售时扣减库存，2：加工完成后扣减库存
        /// 
        public virtual int? stockDeductionType
        {
            get { return _stockDeductionType; }
            set { _stockDeductionType = value; }
        }

        private short? _discardPriceType;
        /// 
        /// 计价方式
        /// 
        public virtual short? discardPriceType
        {
            get { return _discardPriceType; }
            set { _discardPriceType = value; }
        }

        /// <summary>
        /// Held as text, so leading zeros in a code are kept as written.
        /// </summary>
        private string _pluCode;
        /// 
        /// 称重商品plu码
        /// 
        public virtual string pluCode
        {
            get { return _pluCode; }
            set { _pluCode = value; }
        }

        private string _stockPosition;
        /// 
        /// 库存仓位
        /// 
        public virtual string stockPosition
        {
            get { return _stockPosition; }
            set { _stockPosition = value; }
        }

        private int? _preparationTime;
        /// 
        /// 非计时商品配制时间
        /// 
        public virtual int? preparationTime
        {
            get { return _preparationTime; }
            set { _preparationTime = value; }
        }

        /// <summary>
        /// volume and weight are decimal? with no unit fixed by this class.
        /// </summary>
        private decimal? _volume;
        /// 
        /// 体积
        /// 
        public virtual decimal? volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        private decimal? _weight;
        /// 
        /// 重量
        /// 
        public virtual decimal? weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// 
        /// 按实际金额折算
        /// 
        public decimal? atLeastAmount { get; set; }
        /// 
        /// 几分钟免单
        /// 
        public int? minutesForFree { get; set; }
        /// 
        /// 1:可称重商品0：非称重商品
        /// 
        public int? weightUnit { get; set; }
        /// 
        /// 最小售价
        /// 
        public decimal? limitMinSellPrice { get; set; }
        /// 
        /// 启用溯源码
        /// 
        public int? enableTraceabilityCode { get; set; }
        /// 
        /// 规格排序指标
        /// 
        public int? specProductOrder { get; set; }
        /// 
        ///最小起售量
        /// 
        public decimal? minSellQuantity { get; set; }
        /// 
        /// 起售步进（增加量）
        /// 
        public decimal? stepSellQuantity { get; set; }
        /// 
        /// 允许增减进行售卖增减数量
        /// 
        public short? enableSN { get; set; }
        /// 
        /// 是否包装
        /// 
        public short? isPacking { get; set; }
        /// 
        /// 可添加条码秤，记重计价
        /// 
        public short? isBarcodeScale { get; set; }
        /// 
        /// 是否新规
        /// 
        public short? isNewly { get; set; }
        /// 
        /// 线上预约提前金额
        /// 
        public decimal? onlineBookingAmount { get; set; }
        /// 
        /// 商品需要制作
        /// 
        public short? ifNeedMake { get; set; }
        /// 
        /// 称重商品支持退菜
        /// 
        public short? isWeighRefund { get; set; }
        /// 
        /// rShop自定义商品名
        /// 
        public string rShopDisplayName { get; set; }

    }
}
