using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    /// <summary>
    /// 商品排序: orders basket items by their current unit price, cheapest (ASC) or dearest (DESC)
    /// first; items of one price keep their basket order.
    /// </summary>
    public class BasketItemSortCalculator
    {
        public virtual void sort(List<BasketItem> basketItems, BasketItemSortType sortType)
        {
            List<BasketItem> sorted = sortType == BasketItemSortType.DESC
                ? basketItems.OrderByDescending(i => i.getTotalPrice(null, null, null)).ToList()
                : basketItems.OrderBy(i => i.getTotalPrice(null, null, null)).ToList();
            basketItems.Clear();
            basketItems.AddRange(sorted);
        }
    }
}
