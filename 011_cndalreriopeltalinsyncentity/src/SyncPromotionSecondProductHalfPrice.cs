/*
 * Holds one product entry of a second-item half-price promotion as a property bag deriving from
 * Entity. It ties a product to a promotion rule and to the group it belongs to, each by uid. uid
 * is tagged UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 第二件产品半价折扣
    /// </summary>
    public class SyncPromotionSecondProductHalfPrice : Entity
    {
        /// <summary>
        /// Nullable, so an entry with no id yet reads null.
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

        private long _promotionRuleUid;
        /// <summary>
        /// 所属促销规则
        /// </summary>
        public virtual long promotionRuleUid
        {
            get { return _promotionRuleUid; }
            set { _promotionRuleUid = value; }
        }

        private long _productUid;
        /// <summary>
        /// 满足条件的产品
        /// </summary>
        public virtual long productUid
        {
            get { return _productUid; }
            set { _productUid = value; }
        }

        /// <summary>
        /// Non-nullable link to the group entity's uid; it is 0 when unset, and nothing here checks
        /// that the group exists.
        /// </summary>
        private long _promotionSecondProductHalfPriceGroupUid;
        /// <summary>
        /// 所属第二件半价集合
        /// </summary>
        public virtual long promotionSecondProductHalfPriceGroupUid
        {
            get { return _promotionSecondProductHalfPriceGroupUid; }
            set { _promotionSecondProductHalfPriceGroupUid = value; }
        }
    }
}
