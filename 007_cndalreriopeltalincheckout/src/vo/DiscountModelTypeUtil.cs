/*
 * Decides whether a basket item may take a given kind of discount, and maps display types and type
 * names to DiscountModelType. enjoyDiscount runs five item checks in turn and returns false at the
 * first that refuses; each check lets any type through when the item lacks its flag, and otherwise
 * allows only a few types, with ENTIRE_DISCOUNT the one most often allowed. Unknown display types
 * and names map to NONE.
 */
using System;
using PosCheckout.cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class DiscountModelTypeUtil
    {
        /// <summary>
        /// Order: fix price, manual recovery, virtual fix price, target, paid. Example: a fix-price
        /// item with EnjoyOtherDiscount false and no other flags, asking for PAYMENT_DISCOUNT,
        /// passes the fix-price check (that type is not restricted there) and fails at the target
        /// check.
        /// </summary>
        public static bool enjoyDiscount(DiscountContext context, BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (!enjoyFixPriceDiscount(context, basketItem, discountModelType))
            {
                return false;
            }
            if (!enjoyManualRecoveryPriceDiscount(basketItem, discountModelType))
            {
                return false;
            }
            if (!enjoyVirtualFixPriceDiscount(basketItem, discountModelType))
            {
                return false;
            }
            if (!enjoyTargetDiscount(basketItem, discountModelType))
            {
                return false;
            }
            if (!enjoyPaidDiscount(basketItem, discountModelType))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// PaidState 0 allows every type; 1 allows only ENTIRE_DISCOUNT; any other value refuses
        /// all types.
        /// </summary>
        public static bool enjoyPaidDiscount(BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (basketItem.PaidState == 0)
            {
                return true;
            }
            if (basketItem.PaidState != 1 || DiscountModelType.ENTIRE_DISCOUNT != discountModelType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For a fix-price item, CUSTOMER_DISCOUNT is always refused, ENTIRE_DISCOUNT is allowed
        /// only when a context is given, its entire-price option is open and the switch for the
        /// context's user is on, and every other type is allowed. A null context therefore refuses
        /// ENTIRE_DISCOUNT here.
        /// </summary>
        public static bool enjoyFixPriceDiscount(DiscountContext context, BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (!basketItem.FixPrice)
            {
                return true;
            }
            if (DiscountModelType.CUSTOMER_DISCOUNT == discountModelType)
            {
                return false;
            }
            if (DiscountModelType.ENTIRE_DISCOUNT == discountModelType)
            {
                if (context != null && context.isOpenEntirePrice() && DiscountSwitch.entireDiscountFixPrice(context.UserId))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Items that may enjoy other discounts take any type; the rest take only ENTIRE_DISCOUNT.
        /// </summary>
        public static bool enjoyTargetDiscount(BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (basketItem.EnjoyOtherDiscount)
            {
                return true;
            }
            if (DiscountModelType.ENTIRE_DISCOUNT == discountModelType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A virtual fix-price item takes only ENTIRE_DISCOUNT.
        /// </summary>
        public static bool enjoyVirtualFixPriceDiscount(BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (!basketItem.VirtualFixPrice)
            {
                return true;
            }
            if (DiscountModelType.ENTIRE_DISCOUNT == discountModelType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A manual recovery price item takes ENTIRE_DISCOUNT or PAYMENT_DISCOUNT only.
        /// </summary>
        public static bool enjoyManualRecoveryPriceDiscount(BasketItem basketItem, DiscountModelType discountModelType)
        {
            if (!basketItem.ManualRecoveryPrice)
            {
                return true;
            }
            switch (discountModelType)
            {
                case DiscountModelType.ENTIRE_DISCOUNT:
                case DiscountModelType.PAYMENT_DISCOUNT:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Converts the name with the string overload and compares. Because null and unknown names
        /// give NONE, match(NONE, name) is true for any such name.
        /// </summary>
        public static bool match(DiscountModelType discountModelType, string type)
        {
            DiscountModelType modelType = getDiscountModelType(type);
            return modelType == discountModelType;
        }

        /// <summary>
        /// Nine display types map to the type of the same name; every other value returns NONE.
        /// </summary>
        public static DiscountModelType getDiscountModelType(DisplayType type)
        {
            switch (type)
            {
                case DisplayType.PROMOTION_GIFT:
                    {
                        return DiscountModelType.PROMOTION_GIFT;
                    }
                case DisplayType.PROMOTION_COMBO:
                    {
                        return DiscountModelType.PROMOTION_COMBO;
                    }
                case DisplayType.PROMOTION_PRODUCT_HALF_PRICE:
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE;
                    }
                case DisplayType.PROMOTION_PRODUCT_DISCOUNT:
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
                case DisplayType.PROMOTION_GRADIENT_DISCOUNT:
                    {
                        return DiscountModelType.PROMOTION_GRADIENT_DISCOUNT;
                    }
                case DisplayType.PROMOTION_PRODUCT_REDEMPTION:
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_REDEMPTION;
                    }
                case DisplayType.PROMOTION_CASH_BACK:
                    {
                        return DiscountModelType.PROMOTION_CASH_BACK;
                    }
                case DisplayType.BATCH_PRICE_DISCOUNT:
                    {
                        return DiscountModelType.BATCH_PRICE_DISCOUNT;
                    }
                case DisplayType.PROMOTION_GROUP:
                    {
                        return DiscountModelType.PROMOTION_GROUP;
                    }
            }
            return DiscountModelType.NONE;
        }

        /// <summary>
        /// The switch compares exact, case-sensitive names. Several names share a result: five give
        /// PROMOTION_PRODUCT_DISCOUNT and two give PROMOTION_CASH_BACK, so the type cannot be
        /// turned back into the name. No name yields BATCH_PRICE_DISCOUNT or PROMOTION_GROUP, and
        /// null or unknown names give NONE.
        /// </summary>
        public static DiscountModelType getDiscountModelType(String type)
        {
            if (type == null)
            {
                return DiscountModelType.NONE;
            }
            switch (type)
            {
                case "PromotionGift":
                    {
                        return DiscountModelType.PROMOTION_GIFT;
                    }
                case "PromotionCombo":
                    {
                        return DiscountModelType.PROMOTION_COMBO;
                    }
                case "PromotionSecondProductHalfPrice":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_HALF_PRICE;
                    }
                case "PromotionProductDiscount":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
                case "PromotionGradientDiscount":
                    {
                        return DiscountModelType.PROMOTION_GRADIENT_DISCOUNT;
                    }
                case "PromotionProductRedemption":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_REDEMPTION;
                    }
                case "PromotionCashBack":
                    {
                        return DiscountModelType.PROMOTION_CASH_BACK;
                    }
                case "PrivilegeCardDiscount":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
                case "PrivilegeCardCashBack":
                    {
                        return DiscountModelType.PROMOTION_CASH_BACK;
                    }
                case "PromotionWeworkFriendDiscount":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
                case "ShoppingCardProductDiscount":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
                case "SpecialPrice":
                    {
                        return DiscountModelType.PROMOTION_PRODUCT_DISCOUNT;
                    }
            }
            return DiscountModelType.NONE;
        }
    }
}
