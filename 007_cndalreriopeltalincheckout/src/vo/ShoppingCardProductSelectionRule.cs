/*
 * Represents a product selection rule as a flat list of items, each tagged with an entity type and
 * a code of 1 for include or 2 for exclude. For product, category, tag and brand, it exposes an
 * include list and an except list of ids, and the category lists also take entries of type
 * categoryForVirtually. Each list is filtered out of Items on its first read and then cached.
 * IncludeAll decides from those lists whether the rule covers every product. SortData is a
 * separate small container that keeps values in insertion order and also allows lookup by key.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class ShoppingCardProductSelectionRule
    {
        //------------------------条件参数------------------------//
        private IList<ShoppingCardProductSelectionRuleItem> items = new List<ShoppingCardProductSelectionRuleItem>();

        private long uid;

        //------------------------条件参数------------------------//
        public virtual IList<ShoppingCardProductSelectionRuleItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        //是否适用[商品]全部
        private int? isIncludeAll;
        /// <summary>
        /// Only the value 1 counts as an explicit "all"; any other non-null value rules it out.
        /// </summary>
        public virtual int? IsIncludeAll
        {
            get { return isIncludeAll; }
            set { isIncludeAll = value; }
        }
        private bool? includeAll;
        public bool IncludeAll
        {
            get
            {
                // The result is cached on first read, so later changes to Items or IsIncludeAll do
                // not change it.
                if (includeAll.HasValue)
                {
                    return includeAll.Value;
                }
                else
                {
                    // Because && binds tighter than ||, the rule covers everything either when
                    // IsIncludeAll is null and no include list has entries, or when IsIncludeAll
                    // is 1. Except lists play no part, so null with only exclusions still gives
                    // true, while 0 with no includes gives false.
                    includeAll = !IsIncludeAll.HasValue 
                    && IncludeProductUids.Count == 0 
                    && IncludeCategoryUids.Count == 0 
                    && IncludeTagUids.Count == 0
                    && IncludeBrandUids.Count == 0
                    || IsIncludeAll.HasValue && IsIncludeAll.Value == 1;
                    return includeAll.Value;
                }
            }
        }
        //商品
        private List<long> includeProductUids;
        public List<long> IncludeProductUids
        {
            get
            {
                if (includeProductUids != null)
                {
                    return includeProductUids;
                }
                else
                {
                    // The include code is 1, as in the other include lists; except lists use 2.
                    includeProductUids = getSelectItemEntityKeys("product", 1);
                    return includeProductUids;
                }
            }
        }
        private List<long> exceptProductUids;
        public List<long> ExceptProductUids
        {
            get
            {
                if (exceptProductUids != null)
                {
                    return exceptProductUids;
                }
                else
                {
                    exceptProductUids = getSelectItemEntityKeys("product", 2);
                    return exceptProductUids;
                }
            }
        }
        //分类
        private List<long> includeCategoryUids;
        public List<long> IncludeCategoryUids
        {
            get
            {
                if (includeCategoryUids != null)
                {
                    return includeCategoryUids;
                }
                else
                {
                    includeCategoryUids = getSelectItemEntityKeys("category", 1);
                    // Category ids come first, followed by categoryForVirtually ids, in a single
                    // list.
                    includeCategoryUids.AddRange(getSelectItemEntityKeys("categoryForVirtually", 1));
                    return includeCategoryUids;
                }
            }
        }
        private List<long> exceptCategoryUids;
        public List<long> ExceptCategoryUids
        {
            get
            {
                if (exceptCategoryUids != null)
                {
                    return exceptCategoryUids;
                }
                else
                {
                    exceptCategoryUids = getSelectItemEntityKeys("category", 2);
                    // The except list combines both category entity types in the same order as the
                    // include list.
                    exceptCategoryUids.AddRange(getSelectItemEntityKeys("categoryForVirtually", 2));
                    return exceptCategoryUids;
                }
            }
        }
        private List<long> includeTagUids;
        //标签
        public List<long> IncludeTagUids
        {
            get
            {
                if (includeTagUids != null)
                {
                    return includeTagUids;
                }
                else
                {
                    includeTagUids = getSelectItemEntityKeys("productTag", 1);
                    return includeTagUids;
                }
            }
        }
        private List<long> exceptTagUids;
        public List<long> ExceptTagUids
        {
            get
            {
                if (exceptTagUids != null)
                {
                    return exceptTagUids;
                }
                else
                {
                    exceptTagUids = getSelectItemEntityKeys("productTag", 2);
                    return exceptTagUids;
                }
            }
        }
        private List<long> includeBrandUids;
        //商品品牌
        public List<long> IncludeBrandUids
        {
            get
            {
                if (includeBrandUids != null)
                {
                    return includeBrandUids;
                }
                else
                {
                    includeBrandUids = getSelectItemEntityKeys("productBrand", 1);
                    return includeBrandUids;
                }
            }
        }
        private List<long> exceptBrandUids;
        public List<long> ExceptBrandUids
        {
            get
            {
                if (exceptBrandUids != null)
                {
                    return exceptBrandUids;
                }
                else
                {
                    exceptBrandUids = getSelectItemEntityKeys("productBrand", 2);
                    return exceptBrandUids;
                }
            }
        }
        /// <summary>
        /// 从明细集合中取得指定类型的实体的ID集合
        /// </summary>
        /// <param name="entityType">实体类型 【product,category,categoryForVirtually,productTag,productBrand】</param>
        /// <param name="includeType">包含类型 1:包括 2:排除</param>
        /// <returns></returns>
        private List<long> getSelectItemEntityKeys(String entityType, int includeType)
        {
            // Ids keep the order of Items, and duplicates are not removed.
            List<long> result = new List<long>();
            foreach (ShoppingCardProductSelectionRuleItem item in items)
            {
                if (entityType != item.EntityType)
                {
                    continue;
                }
                if (includeType != item.IncludeType)
                {
                    continue;
                }
                result.Add(item.EntityKey);
            }
            return result;
        }

        //持久化
        /// <summary>
        /// 唯一标识
        /// </summary>
        public virtual long Uid
        {
            get { return uid; }
            set { uid = value; }
        }
    }

    /// <summary>
    /// A list keeps insertion order, and a dictionary gives lookup by key.
    /// </summary>
    public class SortData<K, T>
    {
        private List<T> dataList = new List<T>();
        private Dictionary<K, T> dataMap = new Dictionary<K, T>();
        /// <summary>
        /// Adding a key again appends a second entry to the list, while the dictionary keeps only
        /// the latest value.
        /// </summary>
        public void addData(K key, T data)
        {
            dataList.Add(data);
            dataMap[key] = data;
        }
        /// <summary>
        /// Returns the internal list itself, so changes made through it bypass the dictionary.
        /// </summary>
        public List<T> getDatas()
        {
            return dataList;
        }
        public T getData(K key)
        {
            // TryGetValue leaves result at default(T) for a missing key, so hasData is the way to
            // tell "absent" from a stored default.
            T result;
            dataMap.TryGetValue(key, out result);
            return result;
        }
        public Boolean hasData(K key)
        {
            return dataMap.ContainsKey(key);
        }
    }
}
