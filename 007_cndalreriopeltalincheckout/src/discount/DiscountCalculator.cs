/*
 * Works out the loyalty points a customer earns on a checkout basket, and picks at most one punch
 * coupon to issue for it. CustomerPointCalculator loads the customer point rule once, checks that
 * points are enabled and the customer may earn them, then dispatches on the rule's reward type.
 * Every strategy filters items through an order-level payment check and per-item checks. For sales
 * the result then passes through CustomerPointRewardRule. CouponPuncher fetches the day's punch
 * coupons, sorts them, and stores the first one whose requirements the basket meets as
 * discountResult.PunchCoupon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;

namespace cn.dalrerio.peltalin.checkout.discount
{
    public class CustomerPointCalculator
    {
        private DiscountContext discountContext;
        private DiscountResult discountResult;
        /// <summary>
        /// Cached after the first lookup in calculatePoint; the private strategy methods read it
        /// without null checks, so they rely on that lookup having succeeded.
        /// </summary>
        private CustomerPointRule customerPointRule;

        public CustomerPointCalculator(DiscountContext discountContext, DiscountResult discountResult)
        {
            this.discountResult = discountResult;
            this.discountContext = discountContext;
        }

        /// <summary>
        /// Returns zero when the rule is missing or disabled (EnablePointReward not 1), or when the
        /// customer has no positive Uid or a category that does not earn points. Types 5 and 6
        /// compute the same value and differ only in the final flooring; an unknown type yields 0.
        /// </summary>
        public virtual decimal calculatePoint() {
            if (customerPointRule == null) {
                // A null result leaves the cache empty, so the next call queries the provider
                // again.
                customerPointRule = DataProviderManager.DataProvider.getCustomerPointRule(discountContext.UserId);
            }
            
            if (customerPointRule == null || customerPointRule.EnablePointReward != 1) {
                return decimal.Zero;
            }

            if (discountContext.Customer.Uid <= 0 || discountContext.Customer.CustomerCategoryIsPoint == 0) {
                return decimal.Zero;
            }

            decimal? point;

            switch (customerPointRule.PointRewardType) {
                case 1:
                    point = calculatePointReward();
                    break;
                case 2:
                    point = calculatePointByTotalAmount();
                    break;
                case 3:
                    point = calculateByProductAttribute(null);
                    break;
                case 4:
                    point = calculatePointRewardWithoutAccumulation();
                    break;
                case 5:
                    point = calculateByProducteAttributeOrItemTotalAmount();
                    break;
                case 6:
                    point = calculateByProducteAttributeOrItemTotalAmount();
                    break;
                default:
                    point = 0;
                    break;
            }
            
            // The reward-rule adjustment applies only to sales; other sales types keep the
            // strategy's raw value.
            if (discountContext.SalesType == SalesType.SALE) {
                CustomerPointRewardRule rewardRule = new CustomerPointRewardRule(discountResult);
                point = rewardRule.calculatePoint(point);
            }

            // Flooring comes after the reward-rule adjustment, so for example 12.75 becomes 12.
            if (customerPointRule.PointRewardType == 6) {
                point = Math.Floor(point.Value);
            }

            return point.GetValueOrDefault();
        }

        /// <summary>
        /// Type 4 gives a flat single point once the eligible total reaches
        /// PointRewardRequiredAmount, and 0 below it. With a threshold of 100, totals of 120 and
        /// 300 both give 1. A missing or non-positive threshold gives 0.
        /// </summary>
        private decimal? calculatePointRewardWithoutAccumulation() {
            decimal? rewardRequiredAmount = customerPointRule.PointRewardRequiredAmount;

            if (rewardRequiredAmount == null || decimal.Zero.CompareTo(rewardRequiredAmount) >= 0) {
                return 0;
            }

            decimal? total = calculateTotalAmountForGaintPorint();

            if (total >= rewardRequiredAmount) {
                return 1;
            }
            
            return 0;
        }

        /// <summary>
        /// Starts from the basket total and subtracts the money of each item that may not earn
        /// points. Example: total 100 with items of 60 and 40 where the 40 item is excluded gives
        /// 60. If the order-level check fails, every item is subtracted.
        /// </summary>
        private decimal? calculateTotalAmountForGaintPorint() {
            decimal totalMoney = discountResult.getTotalMoney(null, null, null);

            if (totalMoney == Decimal.Zero) {
                return totalMoney;
            }

            bool needCheck = needCalculatePoint();

            foreach (BasketItem item in discountResult.DiscountBasketItems) {
                if (!needCheck || !needCalculatePoint(item)) {
                    totalMoney -= item.getTotalMoney(null, null, null);
                }
            }

            return totalMoney;
        }

        /// <summary>
        /// Order-level payment filter, applied only when the rule lists payment methods and
        /// PaymethodType is 1. If pass-product discounts were used, the list must contain
        /// CODE_PASS_PRODUCT, and every payment method on the order must be in the list. In all
        /// other cases this returns true.
        /// </summary>
        private bool needCalculatePoint() {
            if (customerPointRule.Paymethods.Count > 0 && customerPointRule.PaymethodType == 1) {
                
                if (discountResult.PassProductDiscounts.Count > 0 && !customerPointRule.Paymethods.Contains(CODE_PASS_PRODUCT)) {
                    return false;
                }
                
                if (discountContext.Paymethods.Count > 0) {
                    foreach (Paymethod paymethod in discountContext.Paymethods) {
                        if (!customerPointRule.Paymethods.Contains(paymethod.Code)) {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Payment code the rule's list must contain for an order that used pass-product discounts
        /// to earn points.
        /// </summary>
        private static int CODE_PASS_PRODUCT = 4;

        /// <summary>
        /// Per-item eligibility; the first failing check excludes the item. The checks are: zero
        /// quantity; pass-product discount unless the switch allows it; point-exchange products;
        /// barcode items not flagged IsPoint, and barcode-less items the rule does not allow; free
        /// gifts; other discounts under DiscountNoPoint; VIP price under VipPriceNotPoint; and too
        /// deep a discount.
        /// </summary>
        private bool needCalculatePoint(BasketItem item) {

            if (item.Quantity == Decimal.Zero) {
                return false;
            }

            if (item.hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT) 
                && !DiscountSwitch.usePassProductNeedGaingPoint(discountContext.UserId)) {
                return false;
            }

            if (item.hasDiscountType(DiscountType.CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT)) {
                return false;
            }

            if (item.Barcode == null || item.Barcode.Length == 0) {
                if (!customerPointRule.noBarcodeProductCanGaintPoint()) {
                    return false;
                }
            } else {
                if (item.IsPoint != 1) {
                    return false;
                }
            }

            if (item.IsGift && item.getTotalMoney(null, null, null).CompareTo(Decimal.Zero) == 0) {
                return false;
            }

            if (customerPointRule.DiscountNoPoint == 1) {
                if (hasDiscountTypeExceptTarget(item)) {
                    return false;
                }
            }

            int? vipPriceNotPoint = customerPointRule.VipPriceNotPoint;

            if (vipPriceNotPoint == 1 && item.hasDiscountType(DiscountType.CUSTOMER_DISCOUNT)) {
                return false;
            }

            // A zero threshold turns this check off. Otherwise the paid goods money is taken as a
            // percentage of the original price, rounded by NumberUtil. Example: original 50, paid
            // 40 gives 80, so a threshold of 85 excludes the item. A zero original price counts as
            // 100, meaning no discount.
            if (customerPointRule.LessDiscountNotPoint != decimal.Zero) {
                decimal itemTotalAmount = item.getTotalMoney(null, null, SubjectType.Goods);
                decimal itemTotalOriginalAmount = item.getTotalOriginalMoney(null, null, SubjectType.Goods);
                decimal itemTotalDecimalValue = itemTotalOriginalAmount == Decimal.Zero ? 100 : 
                    NumberUtil.getRateAfterRound(itemTotalAmount / itemTotalOriginalAmount * 100m);

                if (customerPointRule.LessDiscountNotPoint > itemTotalDecimalValue) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if the item carries any discount type outside the listed ones. The listed
        /// types do not block points when DiscountNoPoint is set.
        /// </summary>
        private bool hasDiscountTypeExceptTarget(BasketItem item) {
            DiscountComposite[] discountComposites = item.DiscountComposites.ToArray();
            foreach (var discountComposite in discountComposites) {
                switch (discountComposite.DiscountType) {
                    case DiscountType.CUSTOMER_DISCOUNT:
                    case DiscountType.ITEM_MANUAL_DISCOUNT:
                    case DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT:
                    case DiscountType.CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT:
                    case DiscountType.CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT:
                    case DiscountType.ENTIRE_DISCOUNT:
                    case DiscountType.FREE_DISCOUNT:
                    case DiscountType.ITEM_MANUAL_GIFT:
                        break;
                    default:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Type 1 floors the eligible total over AmountExchangePoint, so 257 / 10 gives 25. A
        /// missing or non-positive rate gives 0.
        /// </summary>
        private decimal? calculatePointReward() {
            decimal? rewardAmount = customerPointRule.AmountExchangePoint;

            if (rewardAmount == null || decimal.Zero.CompareTo(rewardAmount) >= 0) {
                return 0;
            }

            decimal? total = calculateTotalAmountForGaintPorint();

            return Math.Floor(total.GetValueOrDefault() / rewardAmount.GetValueOrDefault());
        }

        /// <summary>
        /// Type 2 uses the same ratio without flooring, so 257 / 10 gives 25.7.
        /// </summary>
        private decimal? calculatePointByTotalAmount() {
            decimal? amountExchangePoint = customerPointRule.AmountExchangePoint;

            if (amountExchangePoint == null || decimal.Zero.CompareTo(amountExchangePoint) >= 0) {
                return 0;
            }

            decimal? totalAmount = calculateTotalAmountForGaintPorint();

            return totalAmount / amountExchangePoint;
        }

        /// <summary>
        /// Sums points item by item over eligible items. A positive RewardPoint on the item wins
        /// first. With RewardPointType 1 it is a percentage of item money, so 200 at 5 gives 10.
        /// With a null or 0 type it is a per-unit amount, so quantity 3 at 2 gives 6. Any other
        /// type adds nothing. Without a positive RewardPoint, the item's category rule is used,
        /// then the fallback calculator if there is one.
        /// </summary>
        private decimal? calculateByProductAttribute(
            TicketItemPointCalculator itemPointCalculatorUsedWhenItemNotCalculateByProcuctAttr
        ) {
            IList<CategoryPointRule> categoryRuleRuleList = DataProviderManager.DataProvider.getCategoryPointRules(discountContext.UserId);
            IDictionary<long?, CategoryPointRule> categoryRuleMap = new Dictionary<long?, CategoryPointRule>();

            if (categoryRuleRuleList != null) {
                foreach (CategoryPointRule categoryRule in categoryRuleRuleList) {
                    // A later rule with the same CategoryUid overwrites an earlier one.
                    categoryRuleMap[categoryRule.CategoryUid] = categoryRule;
                }
            }

            bool needCheck = needCalculatePoint();
            decimal? point = decimal.Zero;

            foreach (BasketItem item in discountResult.DiscountBasketItems) {
                if (!needCheck || !needCalculatePoint(item)) {
                    continue;
                }

                // With a null fallback, as for type 3, barcode-less items take the attribute path
                // like any other item.
                if ((item.Barcode == null || item.Barcode.Length == 0) && itemPointCalculatorUsedWhenItemNotCalculateByProcuctAttr != null) {
                    point += itemPointCalculatorUsedWhenItemNotCalculateByProcuctAttr.calculate(item);
                } else {
                    if (item.RewardPoint != null && item.RewardPoint.Value.CompareTo(Decimal.Zero) > 0) {
                        decimal? rewardPointType = item.RewardPointType;
                        if (rewardPointType != null && NumberUtil.Equals(rewardPointType, (decimal?)decimal.One)) {
                            decimal itemTotalMoney = item.getTotalMoney(null, null, null);
                            decimal pointValue = itemTotalMoney * item.RewardPoint.GetValueOrDefault() / 100;
                            point += pointValue;
                        } else if (rewardPointType == null || NumberUtil.Equals(rewardPointType, (decimal?)decimal.Zero)) {
                            decimal? pointValue = item.RewardPoint * item.Quantity;
                            point += pointValue;
                        }
                    } else if (item.CategoryUid != 0 && categoryRuleMap.ContainsKey(item.CategoryUid)) {
                        CategoryPointRule rule = categoryRuleMap[item.CategoryUid];
                        decimal? pointValue = rule == null ? decimal.Zero : rule.calculatePoint(item.Quantity, item.getTotalMoney(null, null, null));
                        point += pointValue;
                    } else {
                        if (itemPointCalculatorUsedWhenItemNotCalculateByProcuctAttr != null) {
                            point += itemPointCalculatorUsedWhenItemNotCalculateByProcuctAttr.calculate(item);
                        }
                    }
                }
            }

            // Banker's rounding to two places, so 1.005 becomes 1.00 and 1.015 becomes 1.02.
            return decimal.Round(point.Value, 2, MidpointRounding.ToEven);
        }

        /// <summary>
        /// Types 5 and 6 use product attributes first. Items with no attribute point value, and
        /// barcode-less items, fall back to item money divided by AmountExchangePoint.
        /// </summary>
        private decimal? calculateByProducteAttributeOrItemTotalAmount() {
            return calculateByProductAttribute(new ProducteAttributeOrItemTotalAmountTicketItemPointCalculator(this));
        }

        /// <summary>
        /// Fallback for types 5 and 6. It captures the order-level check once at construction and
        /// repeats the item check itself before dividing.
        /// </summary>
        private class ProducteAttributeOrItemTotalAmountTicketItemPointCalculator : TicketItemPointCalculator {
            private CustomerPointCalculator customerPointCalculator;
            private bool need;

            public ProducteAttributeOrItemTotalAmountTicketItemPointCalculator(CustomerPointCalculator customerPointCalculator) {
                this.customerPointCalculator = customerPointCalculator;
                need = customerPointCalculator.needCalculatePoint();
            }

            /// <summary>
            /// Unfloored per-item share: item money of 45 at a rate of 10 gives 4.5. A missing or
            /// non-positive rate, or an ineligible item, gives 0.
            /// </summary>
            public decimal? calculate(BasketItem item) {
                decimal? rewardAmount = customerPointCalculator.customerPointRule.AmountExchangePoint;

                if (rewardAmount == null || decimal.Zero.CompareTo(rewardAmount) >= 0) {
                    return 0;
                }

                if (!need || !customerPointCalculator.needCalculatePoint(item)) {
                    return 0;
                }

                decimal? total = item.getTotalMoney(null, null, null);

                return total / rewardAmount;
            }
        }

        private interface TicketItemPointCalculator {
            decimal? calculate(BasketItem item);
        }
    }

    class CouponPuncher {
        private DiscountContext discountContext;
        private DiscountResult discountResult;
        /// <summary>
        /// Coupon codes are built from decimal digits only.
        /// </summary>
        private RandomString randomString = new RandomString("0123456789");

        public CouponPuncher(DiscountResult discountResult) {
            this.discountResult = discountResult;
            discountContext = discountResult.DiscountContext;
        }

        /// <summary>
        /// Does nothing when coupon rewards are blocked or no coupons exist for the discount date's
        /// day. The loop stops at the first coupon that qualifies, so the sort order decides which
        /// coupon is issued.
        /// </summary>
        public virtual void punch() {
            if (!canRewardCoupon()) {
                return;
            }

            IList<PromotionCoupon> promotionCoupons = DataProviderManager.DataProvider.getPromotionPunchCoupons(
                discountContext.UserId, 
                discountContext.DiscountDate.Date, 
                null);

            if (promotionCoupons.Count <= 0) {
                return;
            }

            sortPromotionCoupons(promotionCoupons);

            decimal totalAmount = discountResult.getTotalMoney(null, null, null);

            foreach (PromotionCoupon promotionCoupon in promotionCoupons) {
                // Amount-gated coupons are skipped when the eligible amount is below
                // RequiredAmount. For example, required 100 against an eligible 80 is skipped.
                if (promotionCoupon.PrintingRequireAmount == 1) {
                    decimal couponAmount = getTotalMoney(promotionCoupon, totalAmount);
                    if (promotionCoupon.RequiredAmount.GetValueOrDefault().CompareTo(couponAmount) > 0) {
                        continue;
                    }
                }

                // Customer-gated coupons need an identified customer with a positive Uid.
                if (promotionCoupon.PrintingRequireCustomer == 1 && !(discountContext.Customer.Uid > 0)) {
                    continue;
                }

                Coupon coupon = buildCoupon(promotionCoupon);
                discountResult.PunchCoupon = coupon;
                break;
            }
        }

        /// <summary>
        /// A selection rule uid of 0 means the whole-basket total is used. Otherwise only the items
        /// chosen by the product selection rule are summed.
        /// </summary>
        private decimal getTotalMoney(PromotionCoupon promotionCoupon, decimal totalAmount) {
            if (promotionCoupon.PrintingProductSelectionRuleUid == 0) {
                return totalAmount;
            }

            ProductSelectRule productSelectRule = DataProviderManager.DataProvider.getProductSelectRule(
                discountContext.UserId, promotionCoupon.PrintingProductSelectionRuleUid);

            List<BasketItem> eligibleItems = ProductSelectFilter.filter(discountResult.DiscountBasketItems, productSelectRule);

            return BasketItemUtil.totalMoney(null, null, null, eligibleItems);
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the provider returned a
        /// List&lt;PromotionCoupon&gt;. The comparer records positions before sorting so that ties
        /// keep their fetched order.
        /// </summary>
        private void sortPromotionCoupons(IList<PromotionCoupon> promotionCoupons) {
            ((List<PromotionCoupon>)promotionCoupons).Sort(new PromotionCouponComparer(promotionCoupons));
        }

        private bool CouponApplied {
            get {
                return discountContext.DiscountCredential.Coupons.Count > 0;
            }
        }

        /// <summary>
        /// With no coupon on the order, rewarding is always allowed. With one, it depends on the
        /// per-user switch.
        /// </summary>
        private bool canRewardCoupon() {
            if (CouponApplied) {
                if (DiscountSwitch.rewardCouponWhenCouponApplied(discountContext.UserId)) {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// The code length comes from the promotion coupon's CodeLength.
        /// </summary>
        private Coupon buildCoupon(PromotionCoupon promotionCoupon) {
            Coupon coupon = new Coupon();
            coupon.PromotionCoupon = promotionCoupon;
            
            string couponCode = randomString.nextString(promotionCoupon.CodeLength);

            coupon.Code = couponCode;

            return coupon;
        }

        /// <summary>
        /// Orders amount-gated coupons first. Among those, higher RequiredAmount comes first, so
        /// 200 before 100. Among the rest, the earlier EndDate comes first. Remaining ties fall
        /// back to the fetched position, which makes the sort stable.
        /// </summary>
        private class PromotionCouponComparer : IComparer<PromotionCoupon> {

            private Dictionary<PromotionCoupon, int> promotionCouponDict;
            
            public PromotionCouponComparer(IList<PromotionCoupon> promotionCoupons) {
                promotionCouponDict = new Dictionary<PromotionCoupon, int>(promotionCoupons.Count);
                
                for (int i = 0; i < promotionCoupons.Count; i++) {
                    promotionCouponDict[promotionCoupons[i]] = i;
                }
            }

            public virtual int Compare(PromotionCoupon l, PromotionCoupon r) {
                if (l.PrintingRequireAmount != r.PrintingRequireAmount) {
                    // The flags differ here, so whichever side is non-zero sorts first.
                    if (l.PrintingRequireAmount != 0) {
                        return -1;
                    }

                    if (r.PrintingRequireAmount != 0) {
                        return 1;
                    }
                }

                int cmp = 0;
                // Both sides share the same PrintingRequireAmount at this point, so only one
                // ordering key applies.
                if (l.PrintingRequireAmount != 0) {
                    cmp = -1 * l.RequiredAmount.GetValueOrDefault().CompareTo(r.RequiredAmount.GetValueOrDefault());
                } else {
                    cmp = l.EndDate.CompareTo(r.EndDate);
                }

                if (cmp == 0) {
                    // Lookup by coupon object into the index map built in the constructor; a
                    // negative difference keeps l ahead of r.
                    cmp = promotionCouponDict[l] - promotionCouponDict[r];
                }

                return cmp;
            }
        }
    }
}
