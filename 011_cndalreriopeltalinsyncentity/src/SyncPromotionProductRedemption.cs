/*
 * Holds one purchase-amount redemption rule as a property bag deriving from Entity. It links to a
 * promotion rule and stores the spend threshold, the redemption price and a string of products
 * that can be redeemed. uid is tagged UniqueField; nothing here compares a basket total with the
 * threshold.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 购物金额换购
    /// </summary>
    public class SyncPromotionProductRedemption: Entity
    {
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
        /// Nullable decimal, so a rule with no threshold reads null, which is distinct from a
        /// threshold of 0.
        /// </summary>
        private decimal? _requireTotalAmount;
        /// <summary>
        /// 需要购物多少钱可以享受换购
        /// </summary>
        public virtual decimal? requireTotalAmount
        {
            get { return _requireTotalAmount; }
            set { _requireTotalAmount = value; }
        }

        private decimal? _redemptionPrice;
        /// <summary>
        /// 换购价
        /// </summary>
        public virtual decimal? redemptionPrice
        {
            get { return _redemptionPrice; }
            set { _redemptionPrice = value; }
        }

        /// <summary>
        /// Product list kept as a single string; its format is neither parsed nor checked here.
        /// </summary>
        private string _redemptionProductsAndCount;
        /// <summary>
        /// 可以换购的产品列表
        /// </summary>
        public virtual string redemptionProductsAndCount
        {
            get { return _redemptionProductsAndCount; }
            set { _redemptionProductsAndCount = value; }
        }

        /// <summary>
        /// Non-nullable, so it defaults to 0 when never set.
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
    }
}
