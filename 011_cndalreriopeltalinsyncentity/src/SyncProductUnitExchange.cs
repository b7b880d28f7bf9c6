/*
 * Maps a product to one of its units of measure and the number of base units that unit equals. It
 * also holds flags for base unit, purchase, stock-taking and stock use. productUid (also marked
 * ForeignKey("SyncProduct")) and productUnitUid both carry UniqueField. Every numeric member
 * except isStockTaking is non-nullable, so unset values read 0.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncProductUnitExchange : Entity
    {
        private int _userId;
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

       
        private long _productUid;
        /// 
        /// 商品编号
        /// 
        [cn.dalrerio.peltalin.sync.mapping.ForeignKey("SyncProduct")]
        [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        
        private long _productUnitUid;
       /// 
       /// 计量单位
       /// 
       [cn.dalrerio.peltalin.sync.mapping.UniqueField]
        public virtual long productUnitUid
        {
            get { return _productUnitUid; }
            set { _productUnitUid = value; }
        }

        
        /// <summary>
        /// Example: if the base unit is a piece and this unit is a box of 12, exchangeQuantity is
        /// 12, so 3 boxes convert to 36 pieces. An unset value of 0 would turn every converted
        /// quantity into 0.
        /// </summary>
        private decimal _exchangeQuantity;
        /// 
        /// 折算为基础单位的数量
        /// 
        public virtual decimal exchangeQuantity
        {
            get { return _exchangeQuantity; }
            set { _exchangeQuantity = value; }
        }

        
        private int _isBase;
        /// 
        /// 是否为商品基本计量单位
        /// 
        public virtual int isBase
        {
            get { return _isBase; }
            set { _isBase = value; }
        }

      /// 
      /// 采购换算
      /// 
        private int _isRequest;
        public virtual int isRequest
        {
            get { return _isRequest; }
            set { _isRequest = value; }
        }
        /// 
        /// 盘点换算
        /// 
        public virtual short? isStockTaking { get; set; }


        private int _enable;
        /// 
        /// 是否进销存可用
        /// 
        public virtual int enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }
}
