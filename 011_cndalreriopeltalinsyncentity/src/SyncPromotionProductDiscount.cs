/*
 * Holds one per-product discount setting as a property bag deriving from Entity. It links a
 * product to a promotion rule and to a product selection rule, each by uid. It stores a discount
 * value, a discount price and a discount type, plus a required amount and how that amount is
 * calculated. uid is tagged UniqueField; the class does no calculation itself.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 产品折扣设置
    /// </summary>
    public class SyncPromotionProductDiscount:Entity
    {
        /// <summary>
        /// Nullable, so an unsaved setting can have no id; tagged UniqueField.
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

        private long _productUid;
        /// <summary>
        /// 需要折扣的产品
        /// </summary>
        public virtual long productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        /// <summary>
        /// discount and discountPrice are both stored; this class never chooses between them or
        /// derives one from the other.
        /// </summary>
        private decimal? _discount;
        /// <summary>
        /// 折扣值
        /// </summary>
        public virtual decimal? discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        private decimal? _discountPrice;
        /// <summary>
        /// 折扣价
        /// </summary>
        public virtual decimal? discountPrice
        {
            get { return _discountPrice; }
            set { _discountPrice = value; }
        }

        /// <summary>
        /// Nullable int holding the discount mode; it is not checked against any list of values.
        /// </summary>
        private int? _discountType;
        /// <summary>
        /// 产品折扣的方式
        /// </summary>
        public virtual int? discountType
        {
            get { return _discountType; }
            set { _discountType = value; }
        }

        /// <summary>
        /// Non-nullable uid links; each defaults to 0 when unset rather than null.
        /// </summary>
        private long _promotionRuleUid;
        /// <summary>
        /// 所属的促销设置规则
        /// </summary>
        public virtual long promotionRuleUid
        {
            get { return _promotionRuleUid; }
            set { _promotionRuleUid = value; }
        }

        private long _promotionProductSelectionRuleUid;
        /// <summary>
        /// 所属产品选择规则
        /// </summary>
        public virtual long promotionProductSelectionRuleUid
        {
            get { return _promotionProductSelectionRuleUid; }
            set { _promotionProductSelectionRuleUid = value; }
        }

        /// <summary>
        /// 要求金额
        /// </summary>
        public  decimal? requireAmount { get; set; }

        /// <summary>
        /// 要求金额的计算方式
        /// </summary>
        public  int? requireAmountCalcType { get; set; }
    }
}
