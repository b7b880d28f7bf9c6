/*
 * Narrows a basket to the items a prepaid card rule covers. filter copies the list and drops each
 * item that retainBasketItem rejects. retainBasketItem tests the exclusion lists before the
 * inclusion lists, so an item that is both included and excluded is dropped. Matching is by
 * product uid, category uid, any one product tag uid, or brand uid.
 */
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /**
     * 储值卡商品规则过滤器
     */
    public class PrepaidCardProductSelectionFilter
    {
            public static IList<BasketItem> filter(IList<BasketItem> basketItems, PrepaidCardRule rule)
            {

            // Works on a copy so the caller's list keeps all its items. Walking backwards lets
            // RemoveAt run without shifting the items not yet visited.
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


        private static bool retainBasketItem(BasketItem basketItem, PrepaidCardRule rule)
        {
            //排除规则
            if (exceptBasketItem(basketItem, rule))
            {
                return false;
            }

            //包含规则
            if (!includeBasketItem(basketItem, rule))
            {
                return false;
            }

            return true;

        }

        private static bool includeBasketItem(BasketItem basketItem, PrepaidCardRule rule)
        {

            // IncludeAll admits every item that survived the exclusions and skips the uid lists
            // below.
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
                // One shared tag is enough. An item with no tags skips this check and falls
                // through to the brand test.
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

            // An item that matches no inclusion list is dropped. With IncludeAll off and every
            // include list empty, filter returns an empty list.
            return false;
        }

        private static bool exceptBasketItem(BasketItem basketItem, PrepaidCardRule rule)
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
