/*
 * Holds one account's settings for a product as a plain data record: each member is a get/set pair
 * over its own field, or an auto-property, with no checks or logic. productUid is the only member
 * marked with both the UniqueField and ForeignKey("SyncProduct") attributes. The other members are
 * flags, printer lists, fees and an estimated stock. Most flags are nullable, so null (unset)
 * stays distinct from 0.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCate : Entity
    {
        /// <summary>
        /// Non-nullable, so an instance that never sets it reports 0 rather than null.
        /// </summary>
        private int _userId;
        /// 
        /// 账号
        /// 
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private long? _productUid;
        /// 
        /// 商品编码
        /// 
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        [cn.dalrerio.peltalin.sync.mapping.ForeignKey("SyncProduct")]
        public virtual long? productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        private int? _canSelfHelp;
        /// 
        /// 顾客自助点餐时候可以点选此商品
        /// 
        public virtual int? canSelfHelp
        {
            get { return _canSelfHelp; }
            set { _canSelfHelp = value; }
        }

        /// <summary>
        /// The printer identifiers are kept as one string. Nothing here splits, parses or checks
        /// it, so its format is whatever the writer put in.
        /// </summary>
        private string _printerUids;
        /// 
        /// 指定打印背景单的打印设备
        /// 
        public virtual string printerUids
        {
            get { return _printerUids; }
            set { _printerUids = value; }
        }

        private string _labelPrinterUids;
        /// 
        /// 指定打印标签用的打印设备
        /// 
        public virtual string labelPrinterUids
        {
            get { return _labelPrinterUids; }
            set { _labelPrinterUids = value; }
        }

        private int? _isWeighing;
        /// 
        /// 是否称重商品
        /// 
        public virtual int? isWeighing
        {
            get { return _isWeighing; }
            set { _isWeighing = value; }
        }

        private int? _isCounting;
        /// 
        /// 是否计数商品
        /// 
        public virtual int? isCounting
        {
            get { return _isCounting; }
            set { _isCounting = value; }
        }

        private int? _sellState;
        /// 
        /// 是否可销售
        /// 
        public virtual int? sellState
        {
            get { return _sellState; }
            set { _sellState = value; }
        }

        /// <summary>
        /// Typed short? rather than the int? used by the other flags, so stored values must fit in
        /// -32768 to 32767.
        /// </summary>
        private short? _isAllowUpdateSaleQuantity;
        /// 
        /// 允许修改销售库存
        /// 
        public virtual short? isAllowUpdateSaleQuantity
        {
            get { return _isAllowUpdateSaleQuantity; }
            set { _isAllowUpdateSaleQuantity = value; }
        }

        /// 
        /// 商品外带包装费
        /// 
        public decimal? takeAwayPackageFee { get; set; }
        /// 
        /// 商品配送包装费
        /// 
        public decimal? deliveryPackageFee { get; set; }
        /// 
        /// 打印方式设置
        /// 
        public string printerSetting { get; set; }
        /// 
        /// 预估库存
        /// 
        public decimal? estimateStock { get; set; }

    }
}
