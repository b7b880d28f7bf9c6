namespace cn.dalrerio.peltalin.checkout.domain
{
    /// <summary>
    /// 商品/部门选择器-商品部门选择项
    /// </summary>
    public class ProductSelectionRuleItem
    {
        /**
	 * 唯一标识
	 */
        public long Uid { get; set; }

        /**
         * 商品范围规则id
         */
        public long ProductSelectionRuleUid { get; set; }


        /**
         * 实体类型
         */
        public string EntityType { get; set; }

        /**
         * 实体ID
         */
        public long EntityKey { get; set; }

        /**
         * 包含方式 1 包含 2 排除
         */
        public int IncludeType { get; set; }
    }
}
