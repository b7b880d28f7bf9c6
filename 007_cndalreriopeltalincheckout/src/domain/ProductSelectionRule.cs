using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 商品/部门选择器
    /// </summary>
    public class ProductSelectionRule
    {
        /**
         * 唯一标识
         */
        public long Uid { get; set; }

        /**
         * 是否全部选择
         */
        public int IsIncludeAll { get; set; }

        /**
         * 商品/部门选择项
         */
        public List<ProductSelectionRuleItem> Items { get; set; } = new List<ProductSelectionRuleItem>();
    }
}
