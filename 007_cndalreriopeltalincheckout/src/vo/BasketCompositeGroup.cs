/*
 * Pairs a list of basket items with a list of discount composite groups. The constructor replaces
 * both empty initial lists with its arguments, so a null argument leaves that field null.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// 篮子组 （比如个品特定的折扣,非叠加）
    /// </summary>
    public class BasketCompositeGroup
    {
        public BasketCompositeGroup(List<BasketItem> basketItems, List<DiscountCompositeGroup> discountCompositeGroups)
        {
            BasketItems = basketItems;
            DiscountCompositeGroups = discountCompositeGroups;
        }

        public List<BasketItem> BasketItems = new List<BasketItem>();

        public List<DiscountCompositeGroup> DiscountCompositeGroups = new List<DiscountCompositeGroup>();
    }
}
