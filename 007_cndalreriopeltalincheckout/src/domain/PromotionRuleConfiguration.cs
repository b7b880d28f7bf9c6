using System;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销规则配置基类: what a discount model was configured from. Each part stays an empty object
    /// (uid 0) until set, so that callers can read its uid without a null check; isOpen* tells which
    /// parts are set.
    /// </summary>
    [Serializable]
    public class PromotionRuleConfiguration
    {
        public virtual PromotionRule PromotionRule { get; set; } = new PromotionRule();

        public virtual PromotionCoupon PromotionCoupon { get; set; } = new PromotionCoupon();

        public virtual ShoppingCardRule ShoppingCardRule { get; set; } = new ShoppingCardRule();

        public virtual CashCouponRule CashCouponRule { get; set; } = new CashCouponRule();

        public virtual CustomerPrivilegeRule CustomerPrivilegeRule { get; set; } = new CustomerPrivilegeRule();

        public virtual CustomerPointExchangeRule CustomerPointExchangeRule { get; set; } = new CustomerPointExchangeRule();

        public virtual PassProduct CustomerPassProduct { get; set; } = new PassProduct();

        /// <summary>促销规则</summary>
        public virtual bool isOpenPromotionRule()
        {
            return PromotionRule != null && PromotionRule.Uid > 0;
        }

        /// <summary>优惠券</summary>
        public virtual bool isOpenPromotionCoupon()
        {
            return PromotionCoupon != null && PromotionCoupon.Uid > 0;
        }

        /// <summary>购物卡</summary>
        public virtual bool isOpenShoppingCard()
        {
            return ShoppingCardRule != null && ShoppingCardRule.Uid > 0;
        }

        /// <summary>现金券</summary>
        public virtual bool isOpenCashCoupon()
        {
            return CashCouponRule != null && CashCouponRule.Uid > 0;
        }

        /// <summary>权益卡</summary>
        public virtual bool isOpenCouponCard()
        {
            return CustomerPrivilegeRule != null && CustomerPrivilegeRule.CardRuleUid > 0;
        }

        /// <summary>常存规则(次卡)</summary>
        public virtual bool isOpenCustomerPassProduct()
        {
            return CustomerPassProduct != null && CustomerPassProduct.Uid > 0;
        }

        /// <summary>
        /// 每张券可使用的次数; the rules that a coupon may start override it.
        /// </summary>
        public virtual int couponToTimes()
        {
            return 1;
        }

        /// <summary>
        /// A copy whose parts are copies too, so that a copy changed for one basket (its end date, a
        /// card bound to it) leaves the loaded rule as it was.
        /// </summary>
        public virtual T Clone<T>() where T : PromotionRuleConfiguration
        {
            PromotionRuleConfiguration copy = (PromotionRuleConfiguration)MemberwiseClone();
            copy.PromotionRule = CloneOf(PromotionRule);
            copy.PromotionCoupon = CloneOf(PromotionCoupon);
            copy.ShoppingCardRule = CloneOf(ShoppingCardRule);
            copy.CashCouponRule = CloneOf(CashCouponRule);
            copy.CustomerPrivilegeRule = CloneOf(CustomerPrivilegeRule);
            copy.CustomerPointExchangeRule = CloneOf(CustomerPointExchangeRule);
            copy.CustomerPassProduct = CloneOf(CustomerPassProduct);
            return (T)copy;
        }

        private static readonly System.Reflection.MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        private static T CloneOf<T>(T value) where T : class
        {
            return value == null ? null : (T)memberwiseClone.Invoke(value, null);
        }
    }
}
