/*
 * Display codes for applied discounts, with 0 meaning none.
 */
namespace PosCheckout.cn.dalrerio.peltalin.checkout.vo
{
    public enum DisplayType
    {
        NONE = 0,
        PROMOTION_GIFT = 110,
        PROMOTION_COMBO = 120,
        PROMOTION_PRODUCT_DISCOUNT = 130,
        PROMOTION_PRODUCT_HALF_PRICE = 140,
        PROMOTION_GRADIENT_DISCOUNT = 150,
        PROMOTION_PRODUCT_REDEMPTION = 160,
        PROMOTION_CASH_BACK = 170,
        MANUAL_DISCOUNT = 210,
        /// <summary>
        /// The units digit marks variants under one tens code, as in 210/211 and 220–223. Many
        /// codes are ten times an ActivityType value (11 → 110), but not all (33 → 310), so map
        /// between them by name rather than by arithmetic.
        /// </summary>
        MANUAL_GIFT = 211,
        ENTIRE_DISCOUNT = 220,
        ENTIRE_PRICE = 221,
        ENTIRE_REDUCE = 222,
        ENTIRE_FREE = 223,
        CUSTOMER_DISCOUNT = 230,
        CUSTOMER_POINT_EXCHANGE_MONEY = 240,
        CUSTOMER_POINT_EXCHANGE_PRODUCT = 241,
        CUSTOMER_PASS_PRODUCT = 250,
        SHOPPING_CARD_DISCOUNT = 260,
        PRIVILEGE_CARD_DISCOUNT = 270,
        PAYMENT_DISCOUNT = 280,
        ROUND_DISCOUNT = 290,
        BATCH_PRICE_DISCOUNT = 300,
        PROMOTION_GROUP = 310,
        THIRD_DISCOUNT = 320
    }
}
