/*
 * Activity codes grouped by tens: 1 is the basket, 11–17 are promotion kinds, 21–36 cover manual,
 * whole-order, customer, card, payment, rounding and other discounts, and 41–51 are fee kinds.
 * Values are explicit, so reordering members does not change them.
 */
namespace PosCheckout.cn.dalrerio.peltalin.checkout.vo
{
    public enum ActivityType
    {
        BASKET = 1,
        PROMOTION_GIFT = 11,
        PROMOTION_COMBO = 12,
        PROMOTION_PRODUCT_DISCOUNT = 13,
        PROMOTION_PRODUCT_HALF_PRICE = 14,
        PROMOTION_GRADIENT_DISCOUNT = 15,
        PROMOTION_PRODUCT_REDEMPTION = 16,
        PROMOTION_CASH_BACK = 17,
        MANUAL_DISCOUNT = 21,
        ENTIRE_DISCOUNT = 22,
        CUSTOMER_DISCOUNT = 23,
        CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT = 24,
        CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT = 25,
        CUSTOMER_PASS_PRODUCT_DISCOUNT = 26,
        SHOPPING_CARD_DISCOUNT = 27,
        PAYMENT_DISCOUNT = 28,
        ROUND_DISCOUNT = 29,
        BATCH_PRICE_DISCOUNT = 30,
        FREE_DISCOUNT = 31,
        MANUAL_GIFT = 32,
        PROMOTION_GROUP = 33,
        THIRD_DISCOUNT = 34,
        ENTIRE_PRICE = 35,
        ENTIRE_DEDUCT = 36,
        TAX_FEE = 41,
        SERVICE_FEE = 42,
        SHIPPING_FEE = 43,
        GRATUITY_FEE = 44,
        COVERCHARGE_FEE = 45,
        PACKAGE_FEE = 46,
        BOX_FEE = 47,
        SURCHARGE_FEE = 48,
        EXTRA_FEE = 49,
        MEAL_FEE = 50,
        TIP_FEE = 51,
        /// <summary>
        /// 1100 lies far outside the grouped ranges and equals the same-named DiscountType code.
        /// </summary>
        MEITUAN_COUPON_DISCOUNT = 1100
    }
}
