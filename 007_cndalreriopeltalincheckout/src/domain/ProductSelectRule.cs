using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 商品选择规则(已解析): the products, categories, tags and brands it includes and excepts.
    /// </summary>
    [Serializable]
    public class ProductSelectRule
    {
        public virtual long Uid { get; set; }
        public virtual bool IncludeAll { get; set; }
        public virtual List<long> IncludeProductUids { get; set; } = new List<long>();
        public virtual List<long> IncludeCategoryUids { get; set; } = new List<long>();
        public virtual List<long> IncludeTagUids { get; set; } = new List<long>();
        public virtual List<long> IncludeBrandUids { get; set; } = new List<long>();
        public virtual List<long> ExceptProductUids { get; set; } = new List<long>();
        public virtual List<long> ExceptCategoryUids { get; set; } = new List<long>();
        public virtual List<long> ExceptTagUids { get; set; } = new List<long>();
        public virtual List<long> ExceptBrandUids { get; set; } = new List<long>();
    }
}
