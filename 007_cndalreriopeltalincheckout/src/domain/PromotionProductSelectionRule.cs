using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 促销商品选择规则(已解析). IsHistory marks a rule given by no uid, which takes every product.
    /// The tag groups hold the rule's tags by their group number.
    /// </summary>
    [Serializable]
    public class PromotionProductSelectionRule : ProductSelectRule
    {
        public virtual bool IsHistory { get; set; }
        public virtual Dictionary<int, List<long>> IncludeTagGroup { get; set; } = new Dictionary<int, List<long>>();
        public virtual Dictionary<int, List<long>> ExceptTagGroup { get; set; } = new Dictionary<int, List<long>>();
    }
}
