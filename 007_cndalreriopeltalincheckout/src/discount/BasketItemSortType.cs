/*
 * Sort direction for basket items; implicit values make ASC 0 and DESC 1.
 */
namespace cn.dalrerio.peltalin.checkout.discount
{
    public enum BasketItemSortType
    {
        ASC,
        DESC
    }
}
