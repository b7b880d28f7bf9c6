/*
 * Holds one account's customer point rule: whether and how points are earned, whether and how they
 * are exchanged for money, limits on redemption, and when earned points take effect. uid is the
 * only member marked UniqueField. Earning and exchanging each pair an on/off int? flag with a
 * non-nullable int type (pointRewardType, pointExchangeType). The type therefore reads 0 when
 * never set, which is outside its documented codes. Several members are marked obsolete in their
 * own comments but remain ordinary read/write properties.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerPointRule : Entity
    {
        private long? _uid;
        /// 
        /// 规则编号
        /// 
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private int? _userId;
        /// 
        /// 账户编号
        /// 
        public virtual int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private int? _enablePointReward;
        /// 
        /// 启用积分累计
        /// 
        public virtual int? enablePointReward
        {
            get { return _enablePointReward; }
            set { _enablePointReward = value; }
        }

        private int _pointRewardType;
        /// 
        /// 1:消费满额 2：商品积分
        /// 
        public virtual int pointRewardType
        {
            get { return _pointRewardType; }
            set { _pointRewardType = value; }
        }

        /// <summary>
        /// Example: with amountExchangePoint = 10, a spend of 55 reaches the per-point threshold
        /// five whole times. How the remaining 5 is rounded is not decided in this class.
        /// </summary>
        private decimal? _amountExchangePoint;
        /// 
        /// 消费满x元得1积分
        /// 
        public virtual decimal? amountExchangePoint
        {
            get { return _amountExchangePoint; }
            set { _amountExchangePoint = value; }
        }

        private int? _enablePointExchange;
        /// 
        /// 启用积分兑换
        /// 
        public virtual int? enablePointExchange
        {
            get { return _enablePointExchange; }
            set { _enablePointExchange = value; }
        }

        private int _pointExchangeType;
        /// 
        /// 1：整比例兑换 2：商品积分兑换
        /// 
        public virtual int pointExchangeType
        {
            get { return _pointExchangeType; }
            set { _pointExchangeType = value; }
        }

        /// <summary>
        /// A single decimal? value. This class does not fix how it splits into a point count and a
        /// money amount.
        /// </summary>
        private decimal? _pointExchangeAmount;
        /// 
        /// 多少积分兑换多少钱
        /// 
        public virtual decimal? pointExchangeAmount
        {
            get { return _pointExchangeAmount; }
            set { _pointExchangeAmount = value; }
        }

        /// 
        /// 顾客积分抵扣金额模式(作废)
        /// 
        public short? amountExchangeMode { get; set; }
        /// 
        /// 几积分兑换一元(作废)
        /// 
        private decimal? _pointExchangeOneProduct;
        /// <summary>
        /// Shares its name with SyncCustomerPointExchangeProduct.pointExchangeOneProduct, which is
        /// set per product. Here it is one value for the whole rule.
        /// </summary>
        public virtual decimal? pointExchangeOneProduct
        {
            get { return _pointExchangeOneProduct; }
            set { _pointExchangeOneProduct = value; }
        }

        /// 
        /// 允许抵扣消费的最大比例
        /// 
        public decimal? maxPercentage { get; set; }
        /// 
        /// 积分抵扣规则（0：固定积分对应金额  3：积分抵扣率）
        /// 
        public short? calculateRule { get; set; }

        /// 
        /// 一次抵扣的最大积分数(作废)
        /// 
        public decimal? maxExchangePointOnce { get; set; }


        /// <summary>
        /// amountToExchange and pointRewardRequiredAmount are independent nullable amounts. No
        /// member here relates them to amountExchangePoint.
        /// </summary>
        private decimal? _amountToExchange;
        /// 
        /// 满额抵扣金额
        /// 
        public virtual decimal? amountToExchange
        {
            get { return _amountToExchange; }
            set { _amountToExchange = value; }
        }

        private decimal? _pointRewardRequiredAmount;
        /// 
        /// 积分奖励，需要消费多少金额可得积分
        /// 
        public virtual decimal? pointRewardRequiredAmount
        {
            get { return _pointRewardRequiredAmount; }
            set { _pointRewardRequiredAmount = value; }
        }


        /// <summary>
        /// int?, while the other point values are decimal?, so it cannot hold fractions.
        /// </summary>
        private int? _barcodeProductPoint;
        /// 
        /// 条码商品积分
        /// 
        public virtual int? barcodeProductPoint
        {
            get { return _barcodeProductPoint; }
            set { _barcodeProductPoint = value; }
        }

        private short? _discountNoPoint;
        /// 
        /// 折扣商品不累计积分（作废）
        /// 
        public virtual short? discountNoPoint
        {
            get { return _discountNoPoint; }
            set { _discountNoPoint = value; }
        }
        private short? _marketingActivityNotPoint;
        /// 
        /// 促销活动不累计积分（作废）
        /// 
        public virtual short? marketingActivityNotPoint
        {
            get { return _marketingActivityNotPoint; }
            set { _marketingActivityNotPoint = value; }
        }
        /// 
        /// 会员特价不累计积分(作废)
        /// 
        public short? vipPriceNotPoint { get; set; }
        /// 
        /// 打折不累计积分(作废)
        /// 
        public decimal? lessDiscountNotPoint { get; set; }

        /// 
        /// 是否允许积分不足按折扣消费
        /// 
        private int? _shortfallExchangeable;
        /// <summary>
        /// A nullable int flag, so null and 0 are distinct stored states.
        /// </summary>
        public virtual int? shortfallExchangeable
        {
            get { return _shortfallExchangeable; }
            set { _shortfallExchangeable = value; }
        }

        /// <summary>
        /// Has no doc comment and is a single string; nothing here splits or checks it. Likewise
        /// limitDate below is text rather than a number, even though its comment describes a count
        /// of days.
        /// </summary>
        private string _paymethods;
        public string paymethods
        {
            get { return _paymethods; }
            set { _paymethods = value; }
        }

        /// 
        /// 积分启用有效期
        /// 
        public int? enableLimitDate { get; set; }
        /// 
        /// 启用方式
        /// 
        public int? limitDateType { get; set; }
        /// 
        /// 固定积分启用天数
        /// 
        public string limitDate { get; set; }


    }
}
