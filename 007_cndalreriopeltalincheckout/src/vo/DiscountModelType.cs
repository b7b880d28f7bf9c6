/*
 * Lists the discount models a rule reports through getDiscountModelType. Members have no explicit
 * values, so each number comes from declaration order (NONE 0 through THIRD_DISCOUNT 22), and
 * inserting or reordering members changes any stored or serialized numbers.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public enum DiscountModelType
    {
        NONE,
        CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY,
        CUSTOMER_POINT_EXCHANGE_PRODUCT,
        CUSTOMER_POINT_EXCHANGE_MONEY,
        PROMOTION_GIFT,
        PROMOTION_PRODUCT_REDEMPTION,
        PROMOTION_PRODUCT_DISCOUNT,
        PROMOTION_PRODUCT_HALF_PRICE,
        PROMOTION_COMBO,
        PROMOTION_CASH_BACK,
        PROMOTION_GRADIENT_DISCOUNT,
        CUSTOMER_DISCOUNT,
        MANUAL_DISCOUNT,
        ENTIRE_DISCOUNT,
        FREE_DISCOUNT,
        CUSTOMER_PASS_PRODUCT_DISCOUNT,
        SHOPPING_CARD,
        PAYMENT_DISCOUNT,
        BATCH_PRICE_DISCOUNT,
        MANUAL_GIFT,
        PROMOTION_GROUP,
        ROUNDING,
        THIRD_DISCOUNT
    }
}
