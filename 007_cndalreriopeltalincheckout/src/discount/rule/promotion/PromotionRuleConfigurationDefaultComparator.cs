/*
 * Orders promotion rule configurations in tiers against the context's discount credential.
 * Configurations whose promotion coupon uid is in the credential's coupon uids come first. Next
 * come those whose shopping card rule uid is in its shopping card rule uids, then those whose cash
 * coupon rule uid is in its cash coupon rule uids. Within a tier, and for all the rest, the
 * position in the constructor's list decides. Compare and each tier lookup read the position map,
 * so only configurations from that list may be compared; another key makes the dictionary lookup
 * throw.
 */
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /**
	 * 商品促销方案默认排序
	 * 目标:优先会员提供的优惠券,储值卡券,选中的优惠券,选中的储值卡券
	 */
    public class PromotionRuleConfigurationDefaultComparator<T> : IComparer<T> where T:PromotionRuleConfiguration
    {
        protected DiscountContext context;

        protected Dictionary<T, int> promotionDict;

        public PromotionRuleConfigurationDefaultComparator(DiscountContext context, IList<T> promotionRuleConfigurations)
        {
            this.context = context;
            promotionDict =new Dictionary<T, int>(promotionRuleConfigurations.Count);
            for (int i = 0; i < promotionRuleConfigurations.Count; i++)
            {
                // A configuration listed twice keeps its last position, because the indexer
                // overwrites the earlier one.
                promotionDict[promotionRuleConfigurations[i]] = i;
            }

        }

        public virtual int Compare(T l, T r)
        {

            int ret;

            // Each tier helper returns the list position when the configuration qualifies and
            // int.MaxValue when it does not. Positions 2 and 5 that both qualify give -3. A
            // qualifying position 3 against a non-qualifying one gives 3 - int.MaxValue, which is
            // negative. Positions are never negative, so the subtraction cannot overflow.
            ret = getPromotionCouponIndex(l) - getPromotionCouponIndex(r);
            if (ret != 0)
            {
                return ret;
            }

            ret = getShoppingCardIndex(l) - getShoppingCardIndex(r);
            if (ret != 0)
            {
                return ret;
            }

            ret = getCashCouponIndex(l) - getCashCouponIndex(r);
            if (ret != 0)
            {
                return ret;
            }

            // Last resort, so two distinct configurations from the list only compare equal if they
            // share a position.
            ret = promotionDict[l] - promotionDict[r];
            return ret;
        }


        protected virtual int getCashCouponIndex(T promotionRuleConfiguration)
        {

            long uid = promotionRuleConfiguration.CashCouponRule.Uid;
            // A uid of 0 means no cash coupon rule, and the configuration falls out of this tier.
            if (uid == 0)
            {
                return int.MaxValue;
            }

            IList<long?> cashCouponRuleUids = context.DiscountCredential.CashCouponRuleUids;

            if (cashCouponRuleUids.Count == 0 || !cashCouponRuleUids.Contains(uid))
            {
                return int.MaxValue;
            }

            return promotionDict[promotionRuleConfiguration];
        }

        protected virtual int getShoppingCardIndex(T promotionRuleConfiguration)
        {
            long uid = promotionRuleConfiguration.ShoppingCardRule.Uid;
            if (uid == 0)
            {
                return int.MaxValue;
            }

            IList<long?> shoppingCardUids = context.DiscountCredential.ShoppingCardRuleUids;

            if (shoppingCardUids.Count == 0 || !shoppingCardUids.Contains(uid))
            {
                return int.MaxValue;
            }

            return promotionDict[promotionRuleConfiguration];
        }

        protected virtual int getPromotionCouponIndex(T promotionRuleConfiguration)
        {
            long uid = promotionRuleConfiguration.PromotionCoupon.Uid;
            if (uid == 0)
            {
                return int.MaxValue;
            }

            IList<long?> couponUids = context.DiscountCredential.CouponUids;

            if (couponUids.Count == 0 || !couponUids.Contains(uid))
            {
                return int.MaxValue;
            }

            return promotionDict[promotionRuleConfiguration];
        }
    }
}
