/*
 * Holds one basket gift rule as a property bag deriving from Entity. It records which promotion
 * rule it belongs to, the basket products or selections required, and the products or selections
 * that may be given. uid is the one property tagged UniqueField. The product lists are kept as
 * strings that this class neither parses nor checks.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 购物篮赠送规则
    /// </summary>
    public class SyncPromotionGift : Entity
    {
        /// <summary>
        /// Nullable here, unlike the coupon's uid, so a gift rule with no id yet reads null rather
        /// than 0.
        /// </summary>
        private long? _uid;
        /// <summary>
        /// 唯一标识
        /// </summary>
        [UniqueField]
        public virtual long? uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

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
        /// Non-nullable link to a promotion rule by its uid; it is 0 when never set.
        /// </summary>
        private long _promotionRuleUid;
        /// <summary>
        /// 所属优惠规则
        /// </summary>
        public virtual long promotionRuleUid
        {
            get { return _promotionRuleUid; }
            set { _promotionRuleUid = value; }
        }

        /// <summary>
        /// Products and counts are packed into one string; any format is accepted and nothing here
        /// validates it.
        /// </summary>
        private string _basketProductsAndCount;
        /// <summary>
        /// 购物篮里需要的产品与数量
        /// </summary>
        public virtual string basketProductsAndCount
        {
            get { return _basketProductsAndCount; }
            set { _basketProductsAndCount = value; }
        }

        private string _giftProductsAndCount;
        /// <summary>
        /// 可以赠送的产品与数量集合
        /// </summary>
        public virtual string giftProductsAndCount
        {
            get { return _giftProductsAndCount; }
            set { _giftProductsAndCount = value; }
        }

        /// <summary>
        /// A decimal rather than an int, so a fractional quantity such as 1.5 is stored as given.
        /// </summary>
        private decimal? _basketProductOptionQuantity;
        /// <summary>
        /// 购物篮产品选项数量
        /// </summary>
        public virtual decimal? basketProductOptionQuantity
        {
            get { return _basketProductOptionQuantity; }
            set { _basketProductOptionQuantity = value; }
        }

        private decimal? _giftProductOptionQuantity;
        /// <summary>
        /// 赠送产品选项数量
        /// </summary>
        public virtual decimal? giftProductOptionQuantity
        {
            get { return _giftProductOptionQuantity; }
            set { _giftProductOptionQuantity = value; }
        }

        /// <summary>
        /// Non-virtual, as are the members after it, so a derived type cannot override these
        /// accessors.
        /// </summary>
        private int? _limitTimes;
        /// <summary>
        /// 赠送次数限制
        /// </summary>
        public int? limitTimes
        {
            get { return _limitTimes; }
            set { _limitTimes = value; }
        }

        private string _basketSelectionAndCount;
        /// <summary>
        /// 购物篮里需要的选择与数量
        /// </summary>
        public string basketSelectionAndCount
        {
            get { return _basketSelectionAndCount; }
            set { _basketSelectionAndCount = value; }
        }

        /// <summary>
        /// 可以赠送的选择与数量集合
        /// </summary>
        public string giftSelectionAndCount { get; set; }

        /// <summary>
        /// 促销类型
        /// </summary>
        public short? promotionType { get; set; }
    }
}
