/*
 * Holds per-account category settings for display and sale: a discount, visibility switches, an
 * ordering, an image and a sale time window. Most values sit behind plain get/set properties. The
 * display alias is the exception and is reached only through the geteShopDisplayName and
 * seteShopDisplayName methods. categoryUid is the one member carrying UniqueField, here with the
 * argument true.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCategoryOption : Entity
    {
        private int _userId;
        /// 
        /// 用户id
        /// 
        public virtual int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private decimal? _discount;
        /// 
        /// 折扣
        /// 
        public virtual decimal? discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// Backing field for the alias; it stays null until seteShopDisplayName is called.
        /// </summary>
        private string eShopDisplayName;
        /// 
        /// 线上商城分类显示别名
        /// 
        public virtual string geteShopDisplayName()
        {
            return eShopDisplayName;
        }

        /// 
        /// 线上商城分类显示别名
        /// 
        public virtual void seteShopDisplayName(string eShopDisplayName)
        {
            // The parameter has the same name as the field, so the this. qualifier is what reaches
            // the field. Without it the parameter would be assigned to itself and the field would
            // never change.
            this.eShopDisplayName = eShopDisplayName;
        }

        /// 
        /// 发布到线上商城
        /// 
        private bool? _hideFromEShop;

        /// <summary>
        /// hideFromEShop is a nullable bool, while hideFromAppbuyer and hideFromClient are nullable
        /// ints, so callers test these switches in different ways.
        /// </summary>
        public virtual bool? hideFromEShop
        {
            get { return _hideFromEShop; }
            set { _hideFromEShop = value; }
        }

        /// 
        /// 隐藏于商家APP
        /// 
        private int? _hideFromAppbuyer;
        public virtual int? hideFromAppbuyer
        {
            get { return _hideFromAppbuyer; }
            set { _hideFromAppbuyer = value; }
        }

        /// 
        /// 在商家APP的排序
        /// 
        private int? _categoryOrder;
        public virtual int? categoryOrder
        {
            get { return _categoryOrder; }
            set { _categoryOrder = value; }
        }

        /// 
        /// 平台唯一编码
        /// 
        private long? _categoryUid;
        [cn.dalrerio.peltalin.sync.mapping.UniqueField(true)]
        public virtual long? categoryUid
        {
            get { return _categoryUid; }
            set { _categoryUid = value; }
        }

        /// 
        /// 线上商城显示分类
        /// 
        private int? _hideFromClient;
        /// <summary>
        /// From here down the properties are not virtual, unlike those above, so a subclass cannot
        /// override them.
        /// </summary>
        public int? hideFromClient
        {
            get { return _hideFromClient; }
            set { _hideFromClient = value; }
        }

        /// 
        /// 线上商城分类图片
        /// 
        private string _eShopCategoryImageUrl;
        public string eShopCategoryImageUrl
        {
            get { return _eShopCategoryImageUrl; }
            set { _eShopCategoryImageUrl = value; }
        }

        /// 
        /// 线上商城售卖时间段起始时间
        /// 
        private int? _unSaleableTimeBegin;
        /// <summary>
        /// Begin and end are separate nullable ints. Nothing here checks that both are set or that
        /// begin comes before end, and this class does not fix the unit of the numbers.
        /// </summary>
        public int? unSaleableTimeBegin
        {
            get { return _unSaleableTimeBegin; }
            set { _unSaleableTimeBegin = value; }
        }

        /// 
        /// 线上商城售卖时间段结束时间
        /// 
        private int? _unSaleableTimeEnd;
        public int? unSaleableTimeEnd
        {
            get { return _unSaleableTimeEnd; }
            set { _unSaleableTimeEnd = value; }
        }

    }
}
