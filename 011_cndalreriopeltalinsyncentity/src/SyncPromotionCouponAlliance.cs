/*
 * Holds an alliance coupon's link to a commission record by uid, an enable flag and a template
 * string. It has no userId and no UniqueField marker.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    /// 
    /// 联盟优惠券
    /// 
    public class SyncPromotionCouponAlliance:Entity
    {
        /// <summary>
        /// Non-nullable long, so an unset link reads 0.
        /// </summary>
        private long _promotionCouponCommissionUid;
        public virtual long promotionCouponCommissionUid
        {
            get { return _promotionCouponCommissionUid; }
            set { _promotionCouponCommissionUid = value; }
        }

        private int _enable;
        /// 
        /// 逻辑列是否可用
        /// 
        public virtual int enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private string _template;
        /// 
        /// rShop模板页面
        /// 
        public virtual string template
        {
            get { return _template; }
            set { _template = value; }
        }
    }
}
