/*
 * Finds the product scope of the promotion behind a customer's first coupon, and otherwise
 * explains why each coupon could not be used. A single shared instance serves all callers through
 * Instance. getAvailablePromotion looks up the first coupon's promotion coupon and builds a
 * handler context for its rule type. It then asks each matching DSL rule for configurations that
 * pass the date, customer and new-customer checks, and returns the scope of the first one left.
 * When none is left, every coupon gets an unused-coupon entry with a reason, and the method
 * returns null.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;

namespace cn.dalrerio.peltalin.checkout.discount.rule {
    public class PromotionCouponSelector {
        private static PromotionCouponSelector instance;

        /// <summary>
        /// The static constructor creates the single instance once, before first use.
        /// </summary>
        static PromotionCouponSelector() {
            instance = new PromotionCouponSelector();
        }

        private PromotionCouponSelector() {

        }

        public static PromotionCouponSelector Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// unusedCouponItems is always assigned and stays empty when a scope is returned. Coupons
        /// must be non-null, since its Count is read directly.
        /// </summary>
        public PromotionProductScope getAvailablePromotion(cn.dalrerio.peltalin.checkout.vo.DiscountContext context, out List<UnusedCouponItem> unusedCouponItems) {
            List<Coupon> coupons = context.DiscountCredential.Coupons;
            cn.dalrerio.peltalin.checkout.discount.handler.DiscountHandlerContext handlerContext = null;
            unusedCouponItems = new List<UnusedCouponItem>();
            if (coupons.Count > 0) {
                // Only the first coupon decides the promotion; later coupons appear only in the
                // fallback list.
                long coupondPromotionCouponUid = coupons[0].PromotionCouponUid;
                IList<PromotionCoupon> promotionCoupons = DataProviderManager.DataProvider.getPromotionCoupons(context.UserId, null, coupondPromotionCouponUid);
                if (promotionCoupons.Count > 0) {
                    PromotionCoupon promotionCoupon = promotionCoupons[0];
                    DiscountModelType discountModelType = DiscountModelTypeUtil.getDiscountModelType(promotionCoupon.PromotionRule.Type);
                    // The handler context is created only after a promotion coupon is found. If it
                    // stays null, the fallback path treats the promotion as missing.
                    handlerContext = cn.dalrerio.peltalin.checkout.discount.DiscountRegistrator.Instance.initDiscountHandlerContext(context);
                    List<cn.dalrerio.peltalin.checkout.discount.handler.DiscountHandler> discountHandlers = handlerContext.getDiscountHandlers(discountModelType);

                    foreach (cn.dalrerio.peltalin.checkout.discount.handler.DiscountHandler discountHandler in discountHandlers) {
                        // Only DSL-based rules can supply configurations and a scope; other
                        // handlers are passed over.
                        if(discountHandler.DiscountRule is PromotionDSLRule) {
                            PromotionDSLRule promotionDSLRule = discountHandler.DiscountRule as PromotionDSLRule;
                            List<PromotionRuleConfiguration> promotionRuleConfigurations = promotionDSLRule.loadPromotions(context.UserId, context.DiscountDate.Date, coupondPromotionCouponUid);
                            // The three checks run on the same list, so the count below is taken
                            // after all of them.
                            promotionDSLRule.excludeInvalidPromotionRuleConfigurationsByDateTimeValidation(context, handlerContext, promotionRuleConfigurations);
                            promotionDSLRule.excludeInvalidPromotionRuleConfigurationsByCustomerValidation(context, handlerContext, promotionRuleConfigurations);
                            promotionDSLRule.excludeInvalidPromotionRuleConfigurationsByNewCustomerValidation(context, handlerContext, promotionRuleConfigurations);
                            if (promotionRuleConfigurations.Count > 0) {
                                // Only the scope of the first remaining configuration is returned.
                                return promotionDSLRule.getProductScope(context, promotionRuleConfigurations[0]);
                            }
                        }
                    }
                }
            }

            // Reached when no configuration was left; every coupon is reported here.
            foreach (Coupon coupon in context.DiscountCredential.Coupons) {
                PromotionRule promotionRule = coupon.PromotionCoupon.PromotionRule;
                UnusedCouponItem unusedCouponItem = new UnusedCouponItem {
                    Code = coupon.Code,
                };
                unusedCouponItems.Add(unusedCouponItem);
                // Without a handler context, or with a rule Uid of 0, the coupon gets a fixed
                // reason string and no rule name.
                if (handlerContext == null || promotionRule.Uid == 0) {
                    unusedCouponItem.Reason = "活动不存在";
                    continue;
                }
                else {
                    cn.dalrerio.peltalin.checkout.vo.PromotionReason promotionReason = handlerContext.getPromotionReason(promotionRule);
                    // When the context records no reason for the rule, the entry keeps only its
                    // code.
                    if (promotionReason != null) {
                        unusedCouponItem.Reason = promotionReason.Reason;
                        unusedCouponItem.RuleName = promotionRule.Name;
                    }
                }
            }
            // Null tells the caller that no promotion scope applies.
            return null;
        }
    }
}
