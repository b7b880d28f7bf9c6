/*
 * Turns a numeric discount type code into a DiscountType. Only 1100 is mapped; any other code
 * returns defaultType, which is NONE unless the caller gives one.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class DiscountTypeUtil
    {

        public static DiscountType getDiscountType(int typeCode, DiscountType defaultType = DiscountType.NONE)
        {

            switch (typeCode)
            {
                case 1100:
                    return DiscountType.MEITUAN_COUPON_DISCOUNT;
            }

            return defaultType;
        }
    }

}
