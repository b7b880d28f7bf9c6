/*
 * Holds one group of a second-item half-price promotion as a property bag deriving from Entity. It
 * stores the promotion rule it belongs to, an optional product selection rule, the discount
 * applied to the second item and a same-product flag. uid is tagged UniqueField; the product
 * entries refer back to it.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 第二件产品半价折扣集合
    /// </summary>
    public class SyncPromotionSecondProductHalfPriceGroup:Entity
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
        /// Non-nullable, unlike the product entry's uid, so an unset group has uid 0.
        /// </summary>
        private long _uid;
        /// <summary>
        /// 唯一标识
        /// </summary>
        [UniqueField]
        public virtual long uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// 所属产品选择规则
        /// </summary>
        public  long? promotionProductSelectionRuleUid { get; set; }

        /// <summary>
        /// Stored as given; this class does not apply the discount or check its range.
        /// </summary>
        private decimal? _secondProductDiscount;
        /// <summary>
        /// 第二产品折扣值
        /// </summary>
        public virtual decimal? secondProductDiscount
        {
            get { return _secondProductDiscount; }
            set { _secondProductDiscount = value; }
        }

        /// <summary>
        /// Nullable int flag with no range check.
        /// </summary>
        private int? _limitSameProduct;
        /// <summary>
        /// 是否限制为同款产品
        /// </summary>
        public virtual int? limitSameProduct
        {
            get { return _limitSameProduct; }
            set { _limitSameProduct = value; }
        }
    }
}
