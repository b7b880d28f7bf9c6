/*
 * Whether basket-item discounts merge or split; MERGE is 0, SPLIT 1.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public enum BasketItemDiscountMergeType
    {
        MERGE,
        SPLIT
    }
}
