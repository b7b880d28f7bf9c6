/*
 * Narrows a basket to the items a shopping card product selection rule covers. filter always
 * returns a new list: empty when the rule uid is zero or negative, otherwise a copy without the
 * items retainBasketItem rejects. Exclusion lists are tested before inclusion lists, so an item on
 * both is dropped. Matching is by product uid, category uid, any one tag uid, or brand uid.
 */
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /**
   * 购物卡商品规则过滤器
   */
    public class ShoppingCardProductSelectionFilter
    {
        public static List<BasketItem> filter(List<BasketItem> basketItems, ShoppingCardProductSelectionRule rule)
        {

            // A rule without a positive uid selects nothing, even with IncludeAll set. The input
            // list is not modified.
            if (rule.Uid <= 0)
            {
                return new List<BasketItem>();
            }

            // Copies the list, then removes from the end so the indexes of unvisited items stay
            // valid.
            List<BasketItem> items = new List<BasketItem>(basketItems);

            for (int i = items.Count - 1; i >= 0; i--)
            {
                BasketItem basketItem = items[i];
                if (!retainBasketItem(basketItem, rule))
                {
                    items.RemoveAt(i);
                }
            }

            return items;
        }


        private static bool retainBasketItem(BasketItem basketItem, ShoppingCardProductSelectionRule rule)
        {
            //排除规则
            if (exceptBasketItem(basketItem, rule))
            {
                // Exclusion wins even when IncludeAll is set.
                return false;
            }

            //包含规则
            if (!includeBasketItem(basketItem, rule))
            {
                return false;
            }

            return true;
        }        

        private static bool includeBasketItem(BasketItem basketItem, ShoppingCardProductSelectionRule rule)
        {

            // IncludeAll admits everything that passed the exclusions.
            if (rule.IncludeAll)
            {
                return true;
            }

            //包含商品
            if (rule.IncludeProductUids.Contains(basketItem.ProductUid))
            {
                return true;
            }

            //包含分类
            if (rule.IncludeCategoryUids.Contains(basketItem.CategoryUid))
            {
                return true;
            }

            //包含标签
            for (int i = basketItem.ProductTagUids.Count - 1; i >= 0; i--)
            {
                // One shared tag is enough. An untagged item goes on to the brand test.
                if (rule.IncludeTagUids.Contains(basketItem.ProductTagUids[i]))
                {
                    return true;
                }
            }

            //包含品牌
            if (rule.IncludeBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }

            // An item with no inclusion match is dropped. With IncludeAll off and every include
            // list empty, the result is empty.
            return false;
        }

        private static bool exceptBasketItem(BasketItem basketItem, ShoppingCardProductSelectionRule rule)
        {

            //排除商品
            if (rule.ExceptProductUids.Contains(basketItem.ProductUid))
            {
                return true;
            }

            //排除分类
            if (rule.ExceptCategoryUids.Contains(basketItem.CategoryUid))
            {
                return true;
            }

            //排除标签
            for (int i = basketItem.ProductTagUids.Count - 1; i >= 0; i--)
            {
                if (rule.ExceptTagUids.Contains(basketItem.ProductTagUids[i]))
                {
                    return true;
                }
            }

            //排除品牌
            if (rule.ExceptBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }

            return false;
        }
    }
}
