/*
 * Numeric discount codes with explicit values, so they stay fixed whatever the declaration order.
 * Codes 1–18 run consecutively, 19 and 20 are unused, and 21–23 follow.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum DiscountType
    {
        NONE = 0,
        PROMOTION_GIFT = 1,
        PROMOTION_PRODUCT_REDEMPTION = 2,
        PROMOTION_PRODUCT_DISCOUNT = 3,
        PROMOTION_PRODUCT_HALF_PRICE = 4,
        CUSTOMER_DISCOUNT = 5,
        ITEM_MANUAL_DISCOUNT = 6,
        PROMOTION_COMBO = 7,
        PROMOTION_CASH_BACK = 8,
        CUSTOMER_PASS_PRODUCT_DISCOUNT = 9,
        CUSTOMER_POINT_EXCHANGE_MONEY_DISCOUNT = 10,
        CUSTOMER_POINT_EXCHANGE_PRODUCT_DISCOUNT = 11,
        ENTIRE_DISCOUNT = 12,
        PROMOTION_GRADIENT_DISCOUNT = 13,
        ENJOY_CUSTOMER_DISCOUNT = 14,
        ENJOY_CASH_BACK_DISCOUNT = 15,
        CUSTOMER_POINT_EXCHANGE_DISCOUNT = 16,
        BATCH_PRICE_DISCOUNT = 17,
        FREE_DISCOUNT = 18,
        ITEM_MANUAL_GIFT = 21,
        PROMOTION_GROUP = 22,
        ROUNDING = 23,
        /// <summary>
        /// The only negative code; range checks such as value &gt; 0 exclude it.
        /// </summary>
        THIRD_DISCOUNT = -10,
        MEITUAN_COUPON_DISCOUNT = 1100
    }
}
